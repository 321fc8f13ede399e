/*
 * Ad placement keys, passed to the ad manager's show calls and IsVideoReady.
 */
namespace Clicker
{
    public enum AdsPlacement
    {
        monster,
        crystal_bank,
        crytstal_not_enough,
        periodic,
        money_box,
        mission,
        gold_booster,
        monster_evolve,
        chest_open
    }
}
