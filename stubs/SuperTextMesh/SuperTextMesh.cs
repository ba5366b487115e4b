// Stand-in for the Super Text Mesh plug-in's text component: no rendering, it holds its text.
using UnityEngine;

public class SuperTextMesh : MonoBehaviour
{
	public string Text { get; set; } = "";
}
