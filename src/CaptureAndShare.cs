using UnityEngine;

public class CaptureAndShare : MonoBehaviour
{
    private bool _capture;

    //call this method to screen shot
    public void ScreenCapture()
    {
        // Only sets a flag; the pixels are read in OnPostRender, after the camera has drawn the
        // frame.
        _capture = true;
    }
    //Unity's OnPostRender() function
    public void OnPostRender()
    {
        if (_capture)
        {//if capture is on
            //create a Texture2D Object
            Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            //read the scree pixels
            tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
            // Apply uploads the read pixels so the texture holds the frame before it is shared.
            tex.Apply();
            // networkedScene shares a race-win message; every other scene shares a general invite.
            if (Application.loadedLevelName == "networkedScene")
            {
                AndroidSocialGate.StartShareIntent("Car Simulator 2015", "I Got V$ 5000 By Winning This Race in Game Car Simulator 2015: https://play.google.com/store/apps/developer?id=Selrovia&hl=en ", tex, "");
            }
            else
            {
                AndroidSocialGate.StartShareIntent("Car Simulator 2015", "Hey! Friends I am playing this new game, its new car stunt - Car Simulator 2015: https://play.google.com/store/apps/developer?id=Selrovia&hl=en ", tex, "");
            }

            //turn the capture off
            _capture = false;
            // The share has taken the image, so the texture is released.
            Destroy(tex);


        }
    }
}
