/*
 * Checks MsiHelper's lookups of installed Windows Installer products by upgrade code and product
 * code, against products recorded through InstalledProductsFolder. The class joins the
 * installed-products collection, so its tests run one at a time against the shared temp store, and
 * each test uses a fresh random upgrade code so products recorded by earlier tests cannot match.
 */
using System;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    [Collection(InstalledProductsCollection.Name)]
    public class MsiHelperTests
    {
        private readonly MsiHelper _msiHelper = new MsiHelper(new AppSearchWrapper());

        [Fact]
        public void GetInstalledVersion_GivesTheVersionInstalledUnderTheUpgradeCode()
        {
            var upgradeCode = Guid.NewGuid();
            InstalledProductsFolder.Install(upgradeCode, "PDFCreator", "5.1.0");

            var installed = _msiHelper.GetInstalledVersion(upgradeCode);

            Assert.Equal(new Version(5, 1, 0), installed);
        }

        [Fact]
        public void NothingInstalled_NoVersionNoProductCodeNotInstalled()
        {
            var upgradeCode = Guid.NewGuid();
            // An unrelated product is recorded so the store is not empty and each miss must come
            // from the upgrade-code match.
            InstalledProductsFolder.Install(Guid.NewGuid(), "Other product", "1.0.0");

            Assert.Null(_msiHelper.GetInstalledVersion(upgradeCode));
            Assert.Empty(_msiHelper.GetRelatedProducts(upgradeCode));
            // A missing product code comes back as an empty string, not null.
            Assert.Equal("", _msiHelper.GetProductCodeFromUpgradeCode(upgradeCode));
            Assert.False(_msiHelper.IsProductInstalled(upgradeCode));
            Assert.False(_msiHelper.IsVersionInstalled(upgradeCode, new Version(1, 0, 0)));
        }

        [Theory]
        [InlineData("5.1.0", true)]
        [InlineData("5.1.0.0", false)]
        [InlineData("5.2.0", false)]
        public void IsVersionInstalled_OnlyTheExactVersion(string asked, bool expected)
        {
            var upgradeCode = Guid.NewGuid();
            InstalledProductsFolder.Install(upgradeCode, "PDFCreator", "5.1.0");

            Assert.Equal(expected, _msiHelper.IsVersionInstalled(upgradeCode, Version.Parse(asked)));
        }

        [Theory]
        [InlineData(true, "Printer Professional 5.1.0")]
        [InlineData(false, "Printer Professional")]
        public void GetInstalledProductName_WithOrWithoutVersion(bool withVersion, string expected)
        {
            var product = InstalledProductsFolder.Install(Guid.NewGuid(), "Printer Professional", "5.1.0");

            // The product code is passed in lower case while the store holds it in upper case, so
            // the lookup must ignore case; an empty code yields an empty name.
            Assert.Equal(expected, _msiHelper.GetInstalledProductName(product.ProductCode.ToLowerInvariant(), withVersion));
            Assert.Equal("", _msiHelper.GetInstalledProductName("", withVersion));
        }
    }
}
