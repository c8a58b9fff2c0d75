/*
 * Each frame, casts a ray from the mouse position. When it hits the object named ColorPicker, it
 * reads the colour map pixel under the hit and sets it as the selected car's material colour.
 */
using UnityEngine;

public class ColorPicker : MonoBehaviour {
    //Color Map for picking colors
    public Texture2D ColorMap;

    public MeshRenderer car;
    public CarSelect carIndexValue;
    public string namedColor;
    public Color color;
    public Material material;
    public int materialIndex;
   
	// Use this for initialization
	void Start () {
		ColorMap = gameObject.GetComponent<MeshRenderer>().material.mainTexture as Texture2D;
	}
	
	// Update is called once per frame
	void Update () {
        RaycastHit hitInfo = new RaycastHit();
        Ray raycast;
        raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(raycast, out hitInfo))
        {
            if (hitInfo.transform.gameObject.name == "ColorPicker")
            {
                // textureCoord runs from 0 to 1 and needs a MeshCollider; scaling it by the map
                // size gives a pixel, so 0.5 on a 256-wide map gives x 128.
                Vector2 pixelUV = hitInfo.textureCoord;

                pixelUV.x *= ColorMap.width;
                pixelUV.y *= ColorMap.height;
                Color retColor = ColorMap.GetPixel((int)pixelUV.x, (int)pixelUV.y);
                
                // This sets the shared material, so every renderer that uses it changes colour.
                car.sharedMaterial.SetColor("_Color", retColor);
            }
        }
	}
}
