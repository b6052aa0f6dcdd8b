/*
 * Event data for a message from the installer, holding its action, description and action data
 * format; ToString joins all three for logging.
 */
using System;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public class RemoteInstallerMessage : EventArgs
    {
        public RemoteInstallerMessage(string action, string description, string actionDataFormat)
        {
            Action = action;
            Description = description;
            ActionDataFormat = actionDataFormat;
        }

        public string Action { get; init; }
        public string Description { get; init; }
        public string ActionDataFormat { get; init; }

        public override string ToString() => $"Action: {Action}, Description: {Description}, ActionDataFormat: {ActionDataFormat}";
    }
}
