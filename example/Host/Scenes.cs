// The scenes and prefabs the scripts expect, built in code: each builder stands for a scene asset.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("lobbyBoardGame", Lobby);
		Engine.RegisterScene("mainBoardGame", Board);
	}
	static void Title() { }
	static void Lobby() { }
	static void Board() { }
}
