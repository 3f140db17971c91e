/*
 * Entry point that creates the game and runs it; the using block disposes the game even if Run
 * throws.
 */
namespace PrairieDogMassacre
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            using (PrairieDogMassacreGame game = new PrairieDogMassacreGame())
            {
                game.Run();
            }
        }
    }
}
