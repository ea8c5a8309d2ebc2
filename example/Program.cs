// Starts the game: builds the scene, then turns each line of standard input into a player's
// command and prints what is on screen after it. End of input quits, as `quit` does.
using System;

var game = new GameScene();
Console.WriteLine(game.Screen() + "\n");
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    Console.WriteLine(game.Command(line) + "\n");
}
game.Command("quit");
