namespace Clicker
{
    public enum BoosterType
    {
        BubbleTime,
        CreaturesDiscount,
        Income,
        IncomeX4
    }
}
