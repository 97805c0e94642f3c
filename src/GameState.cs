/// <summary>
/// Game phases; the tutorials show their hints only during PLAYING.
/// </summary>
public enum GameState
{
    PAUSE = 0,
    STARTING = 1,
    PLAYING = 2,
    END = 3,
}
