// The start: does the Unity player's part (DESIGN, The start).
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
