using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: builds the scenes (Scenes), loads Cover, then takes one command a line from standard
/// input until it ends or the game quits. Unity's log goes to standard error.
/// </summary>
public static class Program {
	public static void Main () {
		Scenes.Start();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string reply = Commands.Run(line);
			if (reply != "") Console.WriteLine(reply);
		}
	}
}

/// <summary>What a player and the physics engine would do, one command at a time.</summary>
public static class Commands {
	public static string Run (string line) {
		string[] words = line.Trim().Split(' ');
		string arg = words.Length > 1 ? line.Trim().Substring(words[0].Length + 1) : "";
		switch (words[0]) {
		case "scene": Application.LoadLevel(arg); return "";
		case "click": return Click(arg);
		case "press": return Find(arg, go => go.SendMessage("OnPressed"));
		case "release": return Find(arg, go => go.SendMessage("OnReleased"));
		case "slide": return Find(words[1], go => go.GetComponent<UIProgressBar>().value = Number(words[2]));
		case "type": GUI.typed = arg; return "";
		case "frames":
			for (int i = int.Parse(arg); i > 0 && !Host.quit; i--) Host.Frame();
			return "";
		case "rpm": return Rpm(Number(arg));
		case "pass": return Find(arg, go => { Player().transform.position = new Vector3(go.transform.position.x, Player().transform.position.y, go.transform.position.z); Host.Trigger(Player(), go); });
		case "hit": return Find(arg, go => Host.Collide(Player(), go));
		case "tilt": Host.acceleration = new Vector3(Number(arg), 0, 0); return "";
		case "axis": Host.axes[words[1]] = Number(words[2]); return "";
		case "key":
			if (!Enum.TryParse(arg, out KeyCode key)) return "unknown key " + arg;
			Host.keys.Add(key);
			return "";
		case "drag": return Find(words[1], go => go.transform.localPosition = new Vector3(Number(words[2]), Number(words[3]), go.transform.localPosition.z));
		case "where":
			GameObject found = GameObject.Find(arg);
			return found == null ? "no active object " + arg : arg + ": " + found.transform.localPosition;
		case "gizmos": return DrawGizmos();
		case "show": return Show();
		case "": return "";
		}
		return "unknown command: " + words[0];
	}

	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Player () { return GameObject.FindWithTag("Player"); }

	static string Find (string name, Action<GameObject> act) {
		GameObject go = GameObject.Find(name);
		if (go == null) return "no active object " + name;
		act(go);
		return "";
	}

	// a tap reaches an active object whose collider and button are enabled; else it is an OnGUI button's caption
	static string Click (string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			GUI.clicked = name;
			return "";
		}
		BoxCollider box = go.GetComponent<BoxCollider>();
		UIButton button = go.GetComponent<UIButton>();
		if ((box != null && !box.enabled) || (button != null && !button.enabled)) return name + " takes no tap";
		go.SendMessage("OnClick");
		return "";
	}

	// the wheels turn at rpm; the car's speed follows from the front wheel
	static string Rpm (float rpm) {
		GameObject player = Player();
		if (player == null) return "no player here";
		WheelCollider[] wheels = player.GetComponentsInChildren<WheelCollider>();
		foreach (WheelCollider w in wheels) w.rpm = rpm;
		player.rigidbody.velocity = player.transform.forward * (2 * Mathf.PI * wheels[0].radius * rpm * 60 / 1000 / 3.6f);
		return "";
	}

	// the editor's gizmo pass outside play: what each OnDrawGizmos drew, a line each
	static string DrawGizmos () {
		Application.isPlaying = false;
		Host.DrawGizmos();
		Application.isPlaying = true;
		return string.Join("\n", Gizmos.drawn);
	}

	static string Num (float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

	public static string Show () {
		StringBuilder screen = new StringBuilder("[" + Application.loadedLevelName + "]\n");
		foreach (GameObject go in Host.Scene()) {
			foreach (Component c in go.GetComponents<Component>()) {
				if (c is UILabel label && label.text != "" && label.alpha > 0) screen.AppendLine(go.name + ": " + label.text);
				else if (c is UISprite sprite && sprite.spriteName != "" && sprite.alpha > 0) screen.AppendLine(go.name + ": <" + sprite.spriteName + ">");
				else if (c is UIToggle toggle) screen.AppendLine(go.name + ": " + (toggle.value ? "[x]" : "[ ]"));
				else if (c is UIProgressBar bar) screen.AppendLine(go.name + ": " + bar.value.ToString("F2", CultureInfo.InvariantCulture));
				else if (c is UITexture texture) screen.AppendLine(go.name + ": fill " + texture.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
			}
		}
		foreach (string drawn in GUI.drawn) screen.AppendLine("gui " + drawn);
		GameObject player = Player();
		if (player != null) {
			selfAttribute self = player.GetComponent<selfAttribute>();
			PowerEngine engine = player.GetComponent<PowerEngine>();
			WheelCollider front = engine.Wheel_Front[0];
			screen.AppendLine("player: " + engine.currentspeed + " km/h, rank " + self.mingCi + ", lap " + (self.circleCount + 1) + "/" + self.run_circle
				+ ", torque " + Num(front.motorTorque) + ", brake " + Num(front.brakeTorque) + ", steer " + Num(front.steerAngle) + ", view " + Num(GameObject.Find("Main Camera").camera.fieldOfView));
		}
		// AI_power steers by turning the car toward its next waypoint: its heading is its steer
		foreach (GameObject car in GameObject.FindGameObjectsWithTag("AI")) {
			AI_power ai = car.GetComponent<AI_power>();
			screen.AppendLine(car.name + ": rank " + car.GetComponent<selfAttribute>().mingCi + ", at " + car.transform.position + ", torque " + Num(ai.frontwheel1.motorTorque)
				+ ", brake " + Num(ai.frontwheel1.brakeTorque) + ", heading " + Num(car.transform.localEulerAngles.y));
		}
		// a sound's copy is in the scene while it plays
		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("musiceffect"))
			screen.AppendLine("sound " + sound.name + ": volume " + Num(sound.GetComponent<AudioSource>().volume));
		return screen.ToString().TrimEnd();
	}
}
