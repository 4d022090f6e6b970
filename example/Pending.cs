public static partial class Scenes
{
    static void Level(int n) { }
    static void Congratulations() { }
    static void Challenge() { }
}
