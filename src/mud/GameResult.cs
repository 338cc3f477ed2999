/*
 * Two-valued outcome of a game: WIN or LOSE.
 */
namespace mud
{
    public enum GameResult
    {
        WIN,
        LOSE,
    }
}
