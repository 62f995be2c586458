using System;

// The start of the game: the host boots the first scene, then reads one command a line.
public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Host.Run(line);
		}
	}
}
