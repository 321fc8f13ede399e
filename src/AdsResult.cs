namespace Clicker
{
    public enum AdsResult
    {
        watched,
        canceled
    }
}
