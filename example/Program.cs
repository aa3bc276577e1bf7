// The example host: plays the game's levels from typed commands, one a line (see README.md).
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Run(args.Length > 0 ? args[0] : "MainMenu", System.Console.In, System.Console.Out);
	}
}
