/*
 * Debug overlay that lists device, graphics and processor details across the whole screen on every
 * GUI pass, along with the pixel count and the fill rate per pixel.
 */
using UnityEngine;

public class SysInfo: MonoBehaviour
{
    public void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        GUILayout.Label(string.Format("Device model:{0}", SystemInfo.deviceModel));
        GUILayout.Label(string.Format("Device name:{0}", SystemInfo.deviceName));
		GUILayout.Label(string.Format("Graphics device ID:{0}", SystemInfo.graphicsDeviceID));
		GUILayout.Label(string.Format("Graphics memory size:{0}", SystemInfo.graphicsMemorySize));
		GUILayout.Label(string.Format("Graphics Pixel Fillrate:{0}", SystemInfo.graphicsPixelFillrate));
		GUILayout.Label(string.Format("Processor type:{0}", SystemInfo.processorType));
		GUILayout.Label(string.Format("Pixels count:{0}", Screen.width*Screen.height));
		// Multiplying by 1.0f forces float division; for an 800 by 480 screen (384000 pixels), a
		// fill rate of 768000 shows 2.
		GUILayout.Label(string.Format("Full rate / rixels:{0}", 1.0f*SystemInfo.graphicsPixelFillrate/(Screen.width*Screen.height)));
		GUILayout.Label(string.Format("Device model:{0}", SystemInfo.deviceModel));
        GUILayout.Label(string.Format("Device model:{0}", SystemInfo.deviceModel));
        GUILayout.EndArea();
    }
    
}
