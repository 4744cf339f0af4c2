/*
 * Holds named rules that edit a result set, plus a separate set of active rule codes. Process runs
 * only the active rules, in the order they were registered.
 */
using System;
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.DieResult;

namespace Assets.DiceApp.Scripts.Domain.ResultRules
{
    public class ResultRuleProcessor
    {
        private readonly List<ResultRuleCode> ruleCodes = new List<ResultRuleCode>();
        private readonly Dictionary<ResultRuleCode, Action<DieResultSet>> rules = new Dictionary<ResultRuleCode, Action<DieResultSet>>();
        private readonly HashSet<ResultRuleCode> activeRuleCodes = new HashSet<ResultRuleCode>();

        // Rules are applied in the order they were added.
        public void AddRule(ResultRuleCode ruleCode, Action<DieResultSet> rule)
        {
            // Adding a code again replaces its rule but keeps its first place in the order.
            if (!rules.ContainsKey(ruleCode))
            {
                ruleCodes.Add(ruleCode);
            }

            rules[ruleCode] = rule;
        }

        /// <summary>
        /// Rules start inactive. Activating a code that was never added is allowed and does nothing
        /// until a rule is added for it.
        /// </summary>
        public void SetRuleIsActive(ResultRuleCode ruleCode, bool isActive)
        {
            if (isActive)
            {
                activeRuleCodes.Add(ruleCode);
            }
            else
            {
                activeRuleCodes.Remove(ruleCode);
            }
        }

        public void Process(DieResultSet resultSet)
        {
            for (int i = 0; i < ruleCodes.Count; i++)
            {
                ResultRuleCode ruleCode = ruleCodes[i];
                if (activeRuleCodes.Contains(ruleCode))
                {
                    rules[ruleCode](resultSet);
                }
            }
        }
    }
}
