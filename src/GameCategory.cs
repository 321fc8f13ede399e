namespace Clicker
{
    public enum GameCategory
    {
    }
}
