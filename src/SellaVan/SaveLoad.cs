using CodeStage.AntiCheat.ObscuredTypes;

namespace SellaVan
{
    /// <summary>
    /// The relax mode's saved board, kept by the game scene under BoardSaveRelax. LoadData puts it
    /// in Board, where the game scene reads it.
    /// </summary>
    public static class RelaxSaveLoad
    {
        public static string Board;

        public static void LoadData()
        {
            Board = ObscuredPrefs.GetString("BoardSaveRelax");
        }

        public static void DeleteData()
        {
            ObscuredPrefs.DeleteKey("BoardSaveRelax");
            Board = null;
        }
    }

    /// <summary>
    /// The timed mode's saved board, kept under BoardSaveTime, as RelaxSaveLoad does for relax.
    /// </summary>
    public static class TimeSaveLoad
    {
        public static string Board;

        public static void LoadData()
        {
            Board = ObscuredPrefs.GetString("BoardSaveTime");
        }

        public static void DeleteData()
        {
            ObscuredPrefs.DeleteKey("BoardSaveTime");
            Board = null;
        }
    }
}
