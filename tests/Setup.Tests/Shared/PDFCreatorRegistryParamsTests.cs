/*
 * Checks how PDFCreatorRegistryParams writes the install id, traffic source and campaign through
 * an in-memory registry that can be made to throw.
 */
using System;
using System.Collections.Generic;
using SystemInterface.Microsoft.Win32;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.Shared
{
    public class PDFCreatorRegistryParamsTests
    {
        /// <summary>
        /// Stores values by value name only and ignores the key name; with Fails set, every read
        /// and write throws UnauthorizedAccessException.
        /// </summary>
        private class MemoryRegistry : IRegistry
        {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
            public bool Fails { get; set; }

            public object GetValue(string keyName, string valueName, object defaultValue)
            {
                if (Fails)
                    throw new UnauthorizedAccessException();
                return Values.TryGetValue(valueName, out var value) ? value : defaultValue;
            }

            public void SetValue(string keyName, string valueName, object value)
            {
                if (Fails)
                    throw new UnauthorizedAccessException();
                Values[valueName] = value;
            }
        }

        private readonly MemoryRegistry _registry = new MemoryRegistry();

        private PDFCreatorRegistryParams Params() => new PDFCreatorRegistryParams(new FreeEditionProperties(null), _registry);

        [Fact]
        public void WriteUuid_WritesThePrefixedInstallId()
        {
            Params().WriteUuid("b-42");

            // The install id is stored with a pdfc_ prefix.
            Assert.Equal("pdfc_b-42", _registry.Values["key2"]);
        }

        /// <summary>
        /// A whitespace-only value counts as empty and is replaced; any other existing value is
        /// kept.
        /// </summary>
        [Theory]
        [InlineData(" ", "new")]
        [InlineData("old", "old")]
        public void WriteTrafficSource_WritesOnlyWhenEmpty(string existing, string expected)
        {
            _registry.Values["key1"] = existing;

            Params().WriteTrafficSource("new");

            Assert.Equal(expected, _registry.Values["key1"]);
        }

        [Fact]
        public void Writes_SwallowRegistryFailures()
        {
            // Every call below reaches a throwing registry; none of them may let the exception
            // out, and nothing is stored.
            _registry.Fails = true;
            var registryParams = Params();

            registryParams.WriteTrafficSource("new");
            registryParams.WriteCampaign("spring");
            registryParams.WriteUuid("b-42");

            Assert.Empty(_registry.Values);
        }
    }
}
