/*
 * Tints a UI element's mesh with a vertical gradient, running from bottomColor at its lowest
 * vertex to topColor at its highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient1 : BaseMeshEffect
{
	
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;
	
	
	public override void ModifyMesh(VertexHelper helper) 
	{
	if (!IsActive() || helper.currentVertCount == 0) {
	return;
} 

    List<UIVertex> vertexList = new List<UIVertex>();
	helper.GetUIVertexStream(vertexList);

    float bottomY,topY;

    bottomY = vertexList[0].position.y;
    topY = vertexList[0].position.y;

	// The first pass over the vertex stream finds the element's vertical extent.
	for(int i= 1; i< vertexList.Count;i++)
	{
	float y = vertexList[i].position.y;
if(y> topY)
{
topY=y;
}
else if(y<bottomY)
{
bottomY=y;
}

}

    float uiElementHeight = topY - bottomY;
 
    UIVertex vertex = new UIVertex();

	for (int vertexIndex = 0; vertexIndex < helper.currentVertCount; vertexIndex ++)
	{
	
	helper.PopulateUIVertex (ref vertex, vertexIndex);
	// The height fraction sets the blend. For example, a vertex 30 units above the bottom of a
	// 120-unit-tall element gets 0.25 of the way to topColor.
	vertex.color = Color32.Lerp(bottomColor,topColor,( vertex.position.y - bottomY)/uiElementHeight);
	
	helper.SetUIVertex(vertex,vertexIndex);
	
	}
	
	}
}
