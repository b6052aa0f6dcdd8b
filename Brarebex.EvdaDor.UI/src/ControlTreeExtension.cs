/*
 * Extension methods that walk a WPF logical tree to collect validation state, copy element Uid
 * values into automation IDs, and find an ancestor of an exact type. The private recursive
 * WalkLogicalTree yields descendants depth-first, each parent before its children, and leaves out
 * the root itself. IsValid, GetValidationErrors and the automation-ID helper all build on that
 * walk.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.EvdaDor.UI
{
    public static class ControlTreeExtension
    {
        /// <summary>
        /// Returns true when no descendant has a validation error, so a window with no
        /// dependency-object children counts as valid; the window's own errors are not checked.
        /// </summary>
        public static bool IsValid(this Window window)
        {
            return WalkLogicalTree(window).All(o => !Validation.GetHasError(o));
        }

        /// <summary>
        /// Calls are removed from builds without the DEBUG symbol. A wizard's pages are each walked
        /// from the page down; any other control is walked from itself.
        /// </summary>
        [Conditional("DEBUG")]
        public static void AddAutomationId(this ContentControl contentControl)
        {
            if (contentControl is WizardBase wizardBase)
            {
                foreach (WizardPage page in wizardBase.WizardPages)
                {
                    AddAutomationIdToContentControl(page);
                }
            }
            else
            {
                AddAutomationIdToContentControl(contentControl);
            }
        }

        private static void AddAutomationIdToContentControl(ContentControl contentControl)
        {
            // ToList takes the whole list before any value is set. Nodes that are not UIElements,
            // and elements with an empty or whitespace Uid, are skipped.
            foreach (DependencyObject d in WalkLogicalTree(contentControl).ToList())
            {
                var uiElement = d as UIElement;
                string automationId = uiElement?.Uid;
                if (!string.IsNullOrWhiteSpace(automationId))
                {
                    uiElement.SetValue(AutomationProperties.AutomationIdProperty, automationId);
                }
            }
        }

        public static ReadOnlyCollection<ValidationError> GetValidationErrors(this Window window)
        {
            List<ValidationError> errors = new List<ValidationError>();

            foreach (DependencyObject o in WalkLogicalTree(window))
            {
                errors.AddRange(Validation.GetErrors(o));
            }

            return new ReadOnlyCollection<ValidationError>(errors);
        }

        private static IEnumerable<DependencyObject> WalkLogicalTree(DependencyObject o)
        {
            foreach (object x in LogicalTreeHelper.GetChildren(o))
            {
                if (x is DependencyObject dp)
                {
                    yield return dp;

                    foreach (DependencyObject y in WalkLogicalTree(dp))
                    {
                        yield return y;
                    }
                }
            }
        }

        public static T GetParentOfType<T>(this DependencyObject current) where T : DependencyObject
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(current);

            while (parent != null)
            {
                // Matches the exact runtime type only, so a subclass of T is passed over and the
                // climb continues; returns null when no ancestor matches.
                if (parent.GetType() == typeof(T))
                {
                    return (T)parent;
                }

                parent = LogicalTreeHelper.GetParent(parent);
            }

            return null;
        }
    }
}
