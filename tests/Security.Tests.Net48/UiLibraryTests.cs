using System;
using System.Globalization;
using System.Linq;
using Brarebex.EvdaDor.UI;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.ViewModels.Collections;
using Xunit;

namespace Security.Tests
{
    // Mono loads neither the view models (their DialogBase field needs PresentationFramework) nor the
    // resource strings (the assembly's ThemeInfo attribute does), so only the logic beside them is tested.
    public class UiLibraryTests
    {
        [Fact]
        public void HelpLinkTemplateGetsLanguageMajorVersionAndLicence()
        {
            var template = new Uri("https://help.example/{language}/{version}/{licence}");

            // de-CH falls back to de-de and any other culture, French or invariant, to en-gb. Only
            // the major version is kept, so 14.2 gives 14. The feature flag picks the licence:
            // anti-spam gives Protection, cryptography gives Encryption, and neither gives Suite.
            Assert.Equal("https://help.example/de-de/14/Protection", template.GetUriFromTemplate(new Version(14, 2), new CultureInfo("de-CH"), isAntiSpamAvailable: true).ToString());
            Assert.Equal("https://help.example/en-gb/14/Suite", template.GetUriFromTemplate(new Version(14, 0), new CultureInfo("fr-FR")).ToString());
            Assert.Equal("https://help.example/en-gb/9/Encryption", template.GetUriFromTemplate(new Version(9, 0), CultureInfo.InvariantCulture, isCryptographyAvailable: true).ToString());
        }

        [Fact]
        public void DurationTextDropsZeroUnitsAndUsesTheSingularForOne()
        {
            // 27 months as the months slider splits them.
            Assert.Equal("2 years, 3 months", TimeSpanExtension.BuildText(2, "year", "years", 3, "month", "months"));
            // A zero first unit is left out entirely, and a count of one takes the singular.
            Assert.Equal("1 day", TimeSpanExtension.BuildText(0, "month", "months", 1, "day", "days"));
            Assert.Equal("2 hours", TimeSpanExtension.BuildText(2, "hour", "hours", 0, "minute", "minutes"));
            // Zero still takes the plural form.
            Assert.Equal("0 seconds", 0.FormatUnit("second", "seconds"));
        }

        [Fact]
        public void AdditionalExceptionDataListsOnlyThePropertiesTheTypeAdds()
        {
            // Only Code and Reason come back, not the members inherited from Exception. The null
            // Reason goes through the given formatter, and OrderBy keeps the check independent of
            // listing order.
            var data = new CodedException().CreateAdditionalData(value => value?.ToString() ?? "(Null)").ToList();

            Assert.Equal(new[] { ("Code", "7"), ("Reason", "(Null)") }, data.OrderBy(entry => entry.key));
        }

        [Fact]
        public void SelectableItemsMatchByValueWhateverTheirSelection()
        {
            var items = new[] { new SelectableItem<string>("a"), new SelectableItem<string>("b") { IsSelected = true } };

            // IndexOf goes through Equals, so an unselected item matches the selected one with the
            // same value.
            Assert.Equal(1, Array.IndexOf(items, new SelectableItem<string>("b")));
            Assert.Equal("b", items.GetSelectedItems().Single().Value);
        }

        /// <summary>
        /// Fixed values so the expected pairs are exact.
        /// </summary>
        private sealed class CodedException : Exception
        {
            public int Code => 7;

            public string Reason => null;
        }
    }
}
