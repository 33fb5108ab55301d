using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tells which of the known devices the screen is closest to.
/// </summary>
public class GUIResolution : MonoBehaviour
{
	public class Device
	{
		public string name;
		public float pixelSize;
		public int width;
		public int height;

		public Device(string name, float pixelSize, int width, int height)
		{
			this.name = name;
			this.pixelSize = pixelSize;
			this.width = width;
			this.height = height;
		}
	}

	public static GUIResolution instance;

	// Screen sizes in pixels, long side first; pixelSize is the device's pixels per point.
	private static readonly Device[] devices =
	{
		new Device("iPad2x", 2, 2048, 1536),
		new Device("iPad", 1, 1024, 768),
		new Device("iPhone4", 2, 960, 640),
		new Device("iPhone5", 2, 1136, 640),
		new Device("Nexus7", 1.33f, 1280, 800)
	};

	void Awake()
	{
		instance = this;
	}

	public Device GetDevice()
	{
		int longSide = Math.Max(Screen.width, Screen.height);
		int shortSide = Math.Min(Screen.width, Screen.height);
		return devices.OrderBy(device => Math.Abs(device.width - longSide) + Math.Abs(device.height - shortSide)).First();
	}
}
