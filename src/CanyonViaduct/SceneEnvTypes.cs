namespace CanyonViaduct
{
    // The game modes: Normal (Easy), Expert and Killer.
    public enum GameTheme { Easy, Expert, Killer }

    // The way a civilian is shaken when a zombie attacks.
    public enum CivilianDir { Center, East, West, North, South }

    /// <summary>
    /// Holds the direction this civilian is currently being shaken in.
    /// </summary>
    public class CivilianState
    {
        public CivilianDir civilDir;
    }
}
