// Stand-ins for the outside assets that Unity would compile with the game's scripts:
// - DPLoadScreen, the load-screen asset: shows no load screen and loads the level at once;
// - CharacterMotor, the first-person motor, and PlayerWeapons, the weapon kit: types only, as
//   the game names them and calls none of their members;
// - the namespaces that the game's files only name in `using`.
using UnityEngine;

public class DPLoadScreen {
	public static readonly DPLoadScreen Instance = new DPLoadScreen ();

	public void LoadLevel (string level, bool option, string loadScreen) {
		Application.LoadLevel (level);
	}
}

public class CharacterMotor : MonoBehaviour {
}

public class PlayerWeapons : MonoBehaviour {
}

namespace DarkArtsStudios.ScreenshotCreator {
}

namespace UnityEngine.SocialPlatforms.GameCenter {
}
