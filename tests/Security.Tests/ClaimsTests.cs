/*
 * Checks that ClaimsMapper.MapClaims turns roles into standard role claims and licenses into
 * license claims, drops resource claims whose license is absent, and rejects
 * EvdaDorEnvironment.None.
 */
using System;
using System.Linq;
using Brarebex.EvdaDor.Security.Claims;
using Xunit;

namespace Security.Tests
{
    public class ClaimsTests
    {
        [Fact]
        public void MapClaimsGivesRoleAndLicenseAndPrunesUnlicensedResources()
        {
            // Only the "protection" license is given here, so the DisclaimerRule resource must be
            // pruned; the same role with the "disclaimer" license below yields a Manage claim on
            // it.
            var claims = ClaimsMapper.MapClaims(new[] { Role.DisclaimerAdministrator }, new[] { "protection" }, false, true, EvdaDorEnvironment.OnPremise);

            Assert.Contains(claims, c => c.Type == System.Security.Claims.ClaimTypes.Role && c.Value == "DisclaimerAdministrator");
            Assert.Contains(claims, c => c.Type == ClaimTypes.License && c.Value == "protection");
            Assert.DoesNotContain(claims, c => c.Value == ClaimResources.DisclaimerRule);

            var licensed = ClaimsMapper.MapClaims(new[] { Role.DisclaimerAdministrator }, new[] { "disclaimer" }, false, true, EvdaDorEnvironment.OnPremise);
            Assert.Contains(licensed, c => c.Type == ClaimTypes.Manage && c.Value == ClaimResources.DisclaimerRule);
        }

        [Fact]
        public void EnvironmentNoneIsRejected() =>
            Assert.Throws<ArgumentException>(() => ClaimsMapper.MapClaims(new Role[0], new string[0], false, false, EvdaDorEnvironment.None));
    }
}
