/*
 * A plain data holder for a last level, total kills and total XP.
 */
namespace BrareRix.Classes
{
    public class Stats 
    {
        public Stats()
        {
        }

        public int lastLeveL;
        public int totalKills;
        public int totalXP;
    }
}
