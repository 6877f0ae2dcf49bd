/*
 * Checks the four known QC rules: their defaults, their full descriptions in each UI language, and
 * when their values may be edited. A rule with a display value of its own, differing from its
 * value, keeps its value. A frozen QcSetting refuses additions, removals and replacement of its
 * rule collection until it is unfrozen.
 */
using System;
using System.Linq;
using Qualero.LineGene.Models;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 质控规则及其设置。
    /// </summary>
    public class QcRuleTests
    {
        [Fact]
        public void DefaultRulesDescribeThemselvesInTheUiLanguage()
        {
            var nc = KnownQcRules.GetDefaultRule(KnownQcRules.NcAmp);
            var pc = KnownQcRules.GetDefaultRule(KnownQcRules.PcNoAmp);
            var unk = KnownQcRules.GetDefaultRule(KnownQcRules.UnkNoAmp);
            var std = KnownQcRules.GetDefaultRule(KnownQcRules.StdNoAmp);

            UiLanguage.Run("en-US", () =>
            {
                // The NC rule's threshold is 38 and the PC rule's is 30; the description puts the
                // value into the language's own sentence.
                Assert.Equal("Negative control with a Ct less than 38", KnownQcRules.GetFullDescription(nc));
                Assert.Equal("Unknown without a Ct", KnownQcRules.GetFullDescription(unk));
            });
            UiLanguage.Run("zh-CN", () =>
            {
                Assert.Equal("阳性控制Ct大于 30", KnownQcRules.GetFullDescription(pc));
                Assert.Equal("标准品没有扩增", KnownQcRules.GetFullDescription(std));
            });
            UiLanguage.Run("ja-JP", () => Assert.Equal("基準値以下の陰性コントロール(N) 38", KnownQcRules.GetFullDescription(nc)));
            // For fr-FR the test expects the English text.
            UiLanguage.Run("fr-FR", () => Assert.Equal("Standard without a Ct", std.Description));
            // AllRoleIds lists the ids in the order NC, PC, unknown, standard.
            Assert.Equal(KnownQcRules.AllRoleIds, new[] { nc, pc, unk, std }.Select(r => r.RuleId));
            Assert.All(new[] { nc, pc, unk, std }, r => Assert.True(r.IsUsed));
            // The unknown no-amplification rule has the fixed display "N/A" and the value 999.
            Assert.Equal("N/A", unk.DisplayValue);
            Assert.Equal(999, unk.Value);

            // An unknown rule id throws ApplicationException with the id in the message.
            var ex = Assert.Throws<ApplicationException>(() => KnownQcRules.GetDefaultRule("CtTooLate"));
            Assert.Contains("CtTooLate", ex.Message);
        }

        [Fact]
        public void OnlyARuleWithoutItsOwnDisplayValueTakesANewValue()
        {
            var pc = KnownQcRules.GetDefaultRule(KnownQcRules.PcNoAmp);
            Assert.True(KnownQcRules.CanEditValue(pc));
            // "32" parses, so both Value and DisplayValue change; "late" does not parse, so the
            // call returns false and Value stays 32.
            Assert.True(KnownQcRules.SetRuleValue(pc, "32"));
            Assert.False(KnownQcRules.SetRuleValue(pc, "late"));
            Assert.Equal(32, pc.Value);
            Assert.Equal("32", pc.DisplayValue);

            var unk = KnownQcRules.GetDefaultRule(KnownQcRules.UnkNoAmp);
            Assert.False(KnownQcRules.CanEditValue(unk));
            // The unknown rule's own display value "N/A" blocks editing, so Value stays 999.
            Assert.False(KnownQcRules.SetRuleValue(unk, "40"));
            Assert.Equal(999, unk.Value);

            // 与值相同的显示值不算作固定的显示值
            pc.DisplayValue = "32";
            Assert.True(KnownQcRules.CanEditValue(pc));
            // "none" differs from the value 32, so it counts as a fixed display value and blocks
            // editing.
            pc.DisplayValue = "none";
            Assert.False(KnownQcRules.CanEditValue(pc));
            Assert.Equal("none", pc.DisplayValue);
        }

        [Fact]
        public void FrozenQcSettingRefusesChangesToItsRules()
        {
            var setting = new QcSetting();
            foreach (var id in KnownQcRules.AllRoleIds)
            {
                setting.Rules.Add(KnownQcRules.GetDefaultRule(id));
            }

            // Freezing the setting also freezes its rule collection.
            setting.Freeze();

            Assert.True(setting.IsFrozen && setting.Rules.IsFrozen);
            Assert.Throws<Exception>(() => setting.Rules.Add(new QcRule()));
            Assert.Throws<Exception>(() => setting.Rules.RemoveAt(0));
            Assert.Throws<Exception>(() => setting.Rules = new QcRuleCollection());
            // A frozen setting can still be cloned and compared.
            Assert.True(setting.DeepClone().AreEqual(setting));
            setting.Unfreeze();
            setting.Rules.RemoveAt(0);
            // After Unfreeze, removing from the four rules works and leaves 3.
            Assert.Equal(3, setting.Rules.Count);
        }
    }
}
