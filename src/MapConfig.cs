/*
 * Holds the rule component for each alien colour of the current map and looks rules up by colour.
 */
using UnityEngine;

public class MapConfig : MonoBehaviour
{
    private BasicRule[] rules;
    // Use this for initialization
    public void Start()
    {
        rules = gameObject.GetComponentsInChildren<BasicRule>();
    }

    public BasicRule GetRuleByAlienColor(BoardColor color)
    {
        foreach (BasicRule rule in rules)
        {
            if (rule.alienColor == color)
                return rule;
        }
        // Returns the first matching rule, or null when no rule has that colour.
        return null;
    }

    internal void SetRules(GameObject[] listRules)
    {
        // The array always has eight slots, filled in the order given.
        rules = new BasicRule[8];
        int index = 0;
        foreach (GameObject rule in listRules)
        {
            rules[index] = rule.GetComponent<BasicRule>();
            index++;
        }
    }
}
