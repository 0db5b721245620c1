/*
 * Calls the text helpers in EF.func, a function item built by reflection and the Equals of
 * EvtCfgDocLinkNET directly, without opening any window.
 */
using System;
using Privalix.TwinCAT.VS.Editors.EventConfigurationEditor;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>The text functions of EF and doc-link equality.</summary>
    public class RuleTests
    {
        [Fact]
        public void ExplodeSplitsOffALeadingSeparatorAndRepeatedLongSeparators()
        {
            // A leading separator leaves no empty first piece.
            Assert.Equal(new[] { "a", "b" }, EF.func.explode(",", ",a,b").ToArray());
            // In "aaaax" the two "aa" separators in a row leave only "x", with no empty pieces
            // before it.
            Assert.Equal(new[] { "x" }, EF.func.explode("aa", "aaaax").ToArray());
        }

        [Fact]
        public void ADeclarationWithAReturnTypeOfTwoWordsKeepsItsName()
        {
            // functionItem is looked up by name in the assembly of EF.func and built from a C
            // declaration string; its fields are then read by name.
            object f = Activator.CreateInstance(typeof(EF.func).Assembly.GetType("EF.functionItem"), "unsigned int count(char c)");
            // Both words of the return type stay together, so the name is taken as "count" and not
            // "int".
            Assert.Equal("unsigned int", Ui.Get<string>(f, "returnvalue"));
            Assert.Equal("count", Ui.Get<string>(f, "name"));
        }

        [Fact]
        public void ADocLinkIsNotEqualToNullOrAnotherType()
        {
            // Equals must return false, not throw, both for null and for a string equal to the
            // link's name.
            EvtCfgDocLinkNET link = new EvtCfgDocLinkNET(null, "manual");
            Assert.False(link.Equals(null));
            Assert.False(link.Equals("manual"));
        }
    }
}
