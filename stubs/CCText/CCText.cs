// Stand-in for the Catlike Coding text box plug-in (own code, written from its callers in src/):
// the text and font that a label shows. Its object carries a Renderer, as the real box renders
// through one.
using UnityEngine;

public class CCText : MonoBehaviour
{
	public string Text = string.Empty;
	public CCFont Font;
}

public class CCFont : Object
{
	public CCFont(string name)
	{
		this.name = name;
	}
}
