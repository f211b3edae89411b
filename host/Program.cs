// Host: the console program that stands in for the engine's player and the device. It starts the
// game (loader scene, intro movie stand-in, "GameScene") and then feeds typed commands, one a line,
// to a Session until quit or the end of input; the game's lines go to standard output.
using System;

public static class Program
{
	public static void Main()
	{
		Session session = Session.Start();
		string line;
		while (!session.Finished && (line = Console.ReadLine()) != null)
		{
			// Piped commands are echoed so that the output reads as a session.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			session.Run(line);
		}
		if (!session.Finished) session.Run("quit");
	}
}
