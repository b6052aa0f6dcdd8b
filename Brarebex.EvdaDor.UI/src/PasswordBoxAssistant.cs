/*
 * Attached properties that let a PasswordBox's Password be data-bound through a string property.
 * Setting BindPassword to true subscribes to PasswordChanged and pushes any existing BoundPassword
 * into the box. Each edit in the box then writes BoundPassword back, guarded by the private
 * UpdatingPassword flag so that the resulting BoundPassword change does not write the box again.
 * Changes to BoundPassword from elsewhere are copied into the box only while BindPassword is true.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Brarebex.EvdaDor.UI
{
    public static class PasswordBoxAssistant
    {
        /// <summary>
        /// Holds the bound password text, empty by default; its change callback copies the value
        /// into the box.
        /// </summary>
        [Localizable(false)]
        public static readonly DependencyProperty BoundPasswordProperty =
            DependencyProperty.RegisterAttached("BoundPassword",
                typeof(string),
                typeof(PasswordBoxAssistant),
                new FrameworkPropertyMetadata(string.Empty, OnBoundPasswordChanged));

        /// <summary>
        /// Switch whose change adds or removes the PasswordChanged handler; false by default.
        /// </summary>
        [Localizable(false)]
        public static readonly DependencyProperty BindPasswordProperty =
            DependencyProperty.RegisterAttached("BindPassword",
                typeof(bool),
                typeof(PasswordBoxAssistant),
                new PropertyMetadata(false, OnBindPasswordChanged));

        /// <summary>
        /// Per-box re-entrancy flag, set only for the span of HandlePasswordChanged.
        /// </summary>
        [Localizable(false)]
        private static readonly DependencyProperty UpdatingPasswordProperty =
            DependencyProperty.RegisterAttached("UpdatingPassword",
                typeof(bool),
                typeof(PasswordBoxAssistant));

        private static void OnBoundPasswordChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox passwordBox = dependencyObject as PasswordBox;

            // only handle this event when the property is attached to a PasswordBox
            // and when the BindPassword attached property has been set to true
            if (passwordBox == null || !GetBindPassword(dependencyObject))
            {
                return;
            }

            // avoid recursive updating by ignoring the box's changed event
            if (e.OldValue == e.NewValue)
            {
                return;
            }

            string newPassword = (string) e.NewValue;

            // When the change came from the box itself the flag is set and the box already holds
            // this text, so the write is skipped; writing Password would raise PasswordChanged
            // again.
            if (!GetUpdatingPassword(passwordBox))
            {
                passwordBox.Password = newPassword;
            }
        }

        private static void OnBindPasswordChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // when the BindPassword attached property is set on a PasswordBox,
            // start listening to its PasswordChanged event

            PasswordBox passwordBox = dependencyObject as PasswordBox;

            if (passwordBox == null)
            {
                return;
            }

            bool wasBound = (bool) e.OldValue;
            bool needToBind = (bool) e.NewValue;

            // Setting the same value again does nothing, so the handler is never attached twice to
            // one box.
            if (wasBound == needToBind)
            {
                return;
            }

            if (wasBound)
            {
                passwordBox.PasswordChanged -= HandlePasswordChanged;
            }

            if (needToBind)
            {
                passwordBox.PasswordChanged += HandlePasswordChanged;

                string boundPassword = GetBoundPassword(passwordBox);

                // A null or empty bound value leaves the box's current text in place.
                if (!string.IsNullOrEmpty(boundPassword))
                {
                    passwordBox.Password = boundPassword;
                }
            }
        }

        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            // Only PasswordBox instances are subscribed by OnBindPasswordChanged, so the sender is
            // a box here.
            PasswordBox passwordBox = sender as PasswordBox;

            // set a flag to indicate that we're updating the password
            SetUpdatingPassword(passwordBox, true);

            // push the new password into the BoundPassword property
            SetBoundPassword(passwordBox, passwordBox.Password);

            // Cleared after the write so later outside updates of BoundPassword reach the box
            // again.
            SetUpdatingPassword(passwordBox, false);
        }

        public static void SetBindPassword(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(BindPasswordProperty, value);
        }

        [SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods")]
        public static bool GetBindPassword(DependencyObject dependencyObject)
        {
            return (bool) dependencyObject.GetValue(BindPasswordProperty);
        }

        /// <summary>
        /// Returns the current bound text, empty unless set.
        /// </summary>
        public static string GetBoundPassword(DependencyObject dependencyObject)
        {
            return (string) dependencyObject.GetValue(BoundPasswordProperty);
        }

        public static void SetBoundPassword(DependencyObject dependencyObject, string value)
        {
            dependencyObject.SetValue(BoundPasswordProperty, value);
        }

        private static bool GetUpdatingPassword(DependencyObject dependencyObject)
        {
            return (bool) dependencyObject.GetValue(UpdatingPasswordProperty);
        }

        private static void SetUpdatingPassword(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(UpdatingPasswordProperty, value);
        }
    }
}
