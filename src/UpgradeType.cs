namespace Clicker
{
    public enum UpgradeType
    {
    }
}
