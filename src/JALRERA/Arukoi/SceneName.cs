/*
 * Holds the scene names as string constants and reads the name of the scene that is active now, so
 * callers can compare the two.
 */
using UnityEngine.SceneManagement;

namespace JALRERA.Arukoi
{
    public class SceneName
    {
        public const string Home = "Home";
        public const string ArukoiTalk = "ArukoiTalk";
        public const string Story = "Story";
        public const string Shop = "Shop";
        public const string SupportItem = "SupportItem";
        public const string Memory = "Memory";

        public static string ActiveNow
        {
            get
            {
                // Asks SceneManager on every get and keeps no copy, so the value follows each
                // scene change.
                return SceneManager.GetActiveScene().name;
            }
        }
    }
}
