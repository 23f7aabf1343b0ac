// Stand-in for the iTween animation library: a move lands at once; a camera fade prints its amount.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween {
	public enum EaseType { linear, easeOutElastic }

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Sets the given x, y and z at once, local when "islocal" is true.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		bool local = args["islocal"] is bool b && b;
		Vector3 p = local ? target.transform.localPosition : target.transform.position;
		if (args["x"] != null) p.x = Convert.ToSingle(args["x"]);
		if (args["y"] != null) p.y = Convert.ToSingle(args["y"]);
		if (args["z"] != null) p.z = Convert.ToSingle(args["z"]);
		if (local) target.transform.localPosition = p;
		else target.transform.position = p;
	}

	public static void CameraFadeAdd() { }
	public static void CameraFadeTo(Hashtable args) =>
		Engine.Print("[fade] " + Convert.ToSingle(args["amount"]).ToString(CultureInfo.InvariantCulture));
}
