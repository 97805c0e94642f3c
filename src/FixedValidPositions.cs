/// <summary>
/// Named positions for a rule, numbered 0 to 4.
/// </summary>
public enum FixedValidPositions
{
    RULE_1_0 = 0,
    RULE_1_1 = 1,
    RULE_1_2 = 2,
    RULE_1_3 = 3,
    RULE_1_4 = 4,
}
