/// <summary>
/// Colours a board slot can hold, with EMPTY (0) meaning the slot is free.
/// </summary>
public enum BoardColor
{
    EMPTY = 0,
    GREEN = 1,
    RED = 2,
    PURPLE = 3,
    YELLOW = 4,
    ORANGE = 5,
    GREY = 6,
    PINK = 7,
    BLUE = 8,
}
