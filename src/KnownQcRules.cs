/*
 * Defines the four built-in QC rule identifiers and builds their default QcRule objects, each with
 * a threshold and descriptions in English, Chinese and Japanese. The two no-amplification rules
 * for unknowns and standards get a fixed DisplayValue. SetRuleValue and CanEditValue treat that
 * stored value as the sign that the value may not be edited. GetFullDescription appends the
 * displayed value only for the other two rules.
 */
namespace Qualero.LineGene.Models
{
    using System;

    /// <summary>
    /// 指定类型一些已知的质控规则
    /// </summary>
    public static class KnownQcRules
    {
        #region 质控规则类型

        /// <summary>
        /// 测试NC的质控规则类型
        /// </summary>
        public static string NcAmp = "NcAmp";

        /// <summary>
        /// 测试PC的质控规则类型
        /// </summary>
        public static string PcNoAmp = "PcNoAmp";

        /// <summary>
        /// 测试UNK的质控规则类型
        /// </summary>
        public static string UnkNoAmp = "UnkNoAmp";

        /// <summary>
        /// 测试STD的质控规则类型
        /// </summary>
        public static string StdNoAmp = "StdNoAmp";

        #endregion

        /// <summary>
        /// 获取所有规则标识
        /// </summary>
        public static string[] AllRoleIds
        {
            // A new array is built on each access, so callers may change it without affecting
            // later results.
            get { return new[] { NcAmp, PcNoAmp, UnkNoAmp, StdNoAmp }; }
        }

        /// <summary>
        /// 获取指定规则标识的规则
        /// </summary>
        /// <param name="ruleId">规则Id</param>
        /// <returns>规则项</returns>
        public static QcRule GetDefaultRule(string ruleId)
        {
            // Every default rule starts enabled.
            var rule = new QcRule { RuleId = ruleId, IsUsed = true };

            // Ids are matched with case-sensitive string equality.
            if (ruleId == NcAmp)
            {
                rule.Value = 38;
                rule.SetLocalizedDesciption("Negative control with a Ct less than", I18nHelper.EN);
                rule.SetLocalizedDesciption("阴性控制Ct小于", I18nHelper.ZH);
                rule.SetLocalizedDesciption("基準値以下の陰性コントロール(N)", I18nHelper.JA);
                return rule;
            }

            if (ruleId == PcNoAmp)
            {
                rule.Value = 30;
                rule.SetLocalizedDesciption("Positive control with a Ct greater than", I18nHelper.EN);
                rule.SetLocalizedDesciption("阳性控制Ct大于", I18nHelper.ZH);
                rule.SetLocalizedDesciption("基準値以上の陽性コントロール(P)", I18nHelper.JA);
                return rule;
            }

            if (ruleId == UnkNoAmp)
            {
                // Setting "N/A" stores a DisplayValue property because it differs from "999", and
                // that stored property is what later blocks editing.
                rule.Value = 999; // 用999表示，但是实际显示为N/A
                rule.DisplayValue = "N/A";
                rule.SetLocalizedDesciption("Unknown without a Ct", I18nHelper.EN);
                rule.SetLocalizedDesciption("未知品没有扩增", I18nHelper.ZH);
                rule.SetLocalizedDesciption("Ct値算出不能の測定検体(U)", I18nHelper.JA);
                return rule;
            }

            if (ruleId == StdNoAmp)
            {
                rule.Value = 999; // 用999表示，但是实际显示为N/A
                rule.DisplayValue = "N/A";
                rule.SetLocalizedDesciption("Standard without a Ct", I18nHelper.EN);
                rule.SetLocalizedDesciption("标准品没有扩增", I18nHelper.ZH);
                rule.SetLocalizedDesciption("Ct値算出不能の標準検体(S)", I18nHelper.JA);
                return rule;
            }

            // An id outside the four known ones throws instead of returning a blank rule.
            throw new ApplicationException("Unknown ruleId '" + ruleId + "'");
        }

        /// <summary>
        /// 获取质控规则的完整文字描述
        /// </summary>
        /// <param name="rule">指定的规则.</param>
        /// <returns>完整的文字描述.</returns>
        public static string GetFullDescription(QcRule rule)
        {
            // Rules without a Ct threshold show only their text; the others get the value
            // appended, so the default NcAmp rule with its English description reads "Negative
            // control with a Ct less than 38".
            if (rule.RuleId == UnkNoAmp || rule.RuleId == StdNoAmp)
            {
                return rule.Description;
            }

            return rule.Description + " " + rule.DisplayValue;
        }

        /// <summary>
        /// 设置规则的质控参考值.
        /// </summary>
        /// <param name="rule">指定的规则.</param>
        /// <param name="value">质控参考值.</param>
        /// <returns>是否设置成功.</returns>
        public static bool SetRuleValue(QcRule rule, string value)
        {
            // 某些规则的质控参考值是用于查询的，不能被用户修改
            if (rule.Properties.Get("DisplayValue") != null)
            {
                // A stored DisplayValue, as set for UnkNoAmp and StdNoAmp, marks the value as
                // fixed.
                return false;
            }

            double d;
            // Parsing uses the current culture: "35.5" sets Value to 35.5 and returns true, while
            // unparsable text leaves the rule unchanged and returns false.
            if (double.TryParse(value, out d))
            {
                rule.Value = d;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 检查规则的质控参考值是否可以编辑.
        /// </summary>
        /// <param name="rule">指定的规则.</param>
        /// <returns>是否可以编辑.</returns>
        public static bool CanEditValue(QcRule rule)
        {
            // 某些规则的质控参考值是用于查询的，不能被用户修改
            if (rule.Properties.Get("DisplayValue") != null)
            {
                // Uses the same DisplayValue test as SetRuleValue, so a caller that checks this
                // first never sees SetRuleValue refuse for that reason.
                return false;
            }

            return true;
        }
    }
}
