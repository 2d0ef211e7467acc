using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// This structure will store the four combination possibilities based on lines or cycles
/// </summary>
[System.Serializable]
public struct CombinationRule
{
    public STAR_RULES ruleA;
    public STAR_RULES ruleB;
    public COMBOS combo;

    public string constellationName;

    public List<Bonus> comboValue;
    public Sprite image;
    public Sprite skyImage;

    /// <summary>
    /// Overriding this method of the object class because we need to compare two CombinationRule
    /// only by their two rules.
    /// </summary>
    public override bool Equals(object obj)
    {
        CombinationRule rule = (CombinationRule)obj;
        return (rule.ruleA == ruleA && rule.ruleB == ruleB);
    }
}

[CreateAssetMenu(fileName = "New Combination List", menuName = "Create combination ruleset")]
public class ScriptableStarRules : ScriptableObject
{
    public List<CombinationRule> comboRules;

    /// <summary>
    /// This function will find the combination to execute on the main game
    /// it will iterate between all combo possibilities and return 
    /// the combo combination if it matches with our Rules classification that we have outlined in the RulesClassificationTable document.
    /// </summary>
    /// <returns>The index of the combination found, -1 if not</returns>
    public int FindCombination(int s3c, int s4c, int s5c, int s6c,int s2l, int s3l, int s4l, out CombinationRule combo)
    {
        combo = new CombinationRule();
        List<STAR_RULES> rules = new List<STAR_RULES>();

        List<CombinationRule> pairedComboRules = comboRules.FindAll(x => x.ruleA == x.ruleB);
        List<CombinationRule> diffComboRules = comboRules.FindAll(x => x.ruleA != x.ruleB);

        int c = -1;

        if (s3c == 2 || s4c == 2 || s5c == 2 || s6c == 2 || s2l == 2 || s3l == 2 || s4l == 2)
        {
            if (s6c == 2)
            {
                rules.Add(STAR_RULES.SIX_POINTS_CYCLE);
            }

            if (s5c == 2)
            {
                rules.Add(STAR_RULES.FIVE_POINTS_CYCLE);
            }

            if (s4c == 2)
            {
                rules.Add(STAR_RULES.FOUR_POINTS_CYCLE);
            }

            if (s3c == 2)
            {
                rules.Add(STAR_RULES.THREE_POINTS_CYCLE);
            }

            if (s4l == 2)
            {
                rules.Add(STAR_RULES.FOUR_POINTS_LINE);
            }

            if (s3l == 2)
            {
                rules.Add(STAR_RULES.THREE_POINTS_LINE);
            }

            if (s2l == 2)
            {
                rules.Add(STAR_RULES.TWO_POINTS_LINE);
            }

            c = pairedComboRules.FindIndex(x => rules.Contains(x.ruleA));

            if (c != -1)
            {
                c = comboRules.FindIndex(x => x.Equals(pairedComboRules[c]));
            }
        }
        else
        {
            if (s6c == 1)
            {
                rules.Add(STAR_RULES.SIX_POINTS_CYCLE);
            }

            if (s5c == 1)
            {
                rules.Add(STAR_RULES.FIVE_POINTS_CYCLE);
            }

            if (s4c == 1)
            {
                rules.Add(STAR_RULES.FOUR_POINTS_CYCLE);
            }

            if (s3c == 1)
            {
                rules.Add(STAR_RULES.THREE_POINTS_CYCLE);
            }

            if (s4l == 1)
            {
                rules.Add(STAR_RULES.FOUR_POINTS_LINE);
            }

            if (s3l == 1)
            {
                rules.Add(STAR_RULES.THREE_POINTS_LINE);
            }

            if (s2l == 1)
            {
                rules.Add(STAR_RULES.TWO_POINTS_LINE);
            }

            c = diffComboRules.FindIndex(x => rules.Contains(x.ruleA) && rules.Contains(x.ruleB));

            if(c != -1)
            {
                //Search on the comboRules list, because the rule is in both.
                c = comboRules.FindIndex(x => x.Equals(diffComboRules[c]));
            }
        }

        if (c!= -1)
        {
            combo = comboRules[c];
        }


        return c;
    }
}
