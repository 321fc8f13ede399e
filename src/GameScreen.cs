namespace Clicker
{
    public enum GameScreen
    {
    }
}
