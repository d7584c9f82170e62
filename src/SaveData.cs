/// <summary>
/// Static game state that save and load copy to and from.
/// </summary>
public class SaveData
{
    public static string userName;
    public static int currentLevel;

    public static float[] time =new float [10];
    public static string[] rank =new string [10]; 

    public static float informationHub_version;
}
