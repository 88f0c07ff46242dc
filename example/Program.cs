// The example's entry point: starts the title, then runs one command per line of standard input.
using System;

class Program {
	static void Main () {
		host game = new host();
		game.start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			game.run(line, Console.Out);
		}
	}
}
