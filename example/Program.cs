// Starts the mod as the game and BepInEx would, from the built mod's folder or the folder given.
using System.IO;

Game.Run(args.Length > 0 ? args[0] : Path.GetDirectoryName(Game.Mod.Location));
Game.Print();
