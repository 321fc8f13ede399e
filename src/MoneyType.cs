namespace Clicker
{
    public enum MoneyType
    {
        Hard,
        Soft
    }
}
