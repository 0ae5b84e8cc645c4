/*
 * Creates the game, runs its loop until exit, then disposes it.
 */
namespace CanyonViaduct
{
    public static class Program
    {
        public static void Main()
        {
            using (var game = new TemplateGame())
                game.Run();
        }
    }
}
