// Stand-in for the inspector-heading attribute package: [Separator("title")] draws a heading in
// the editor; here it only carries the title.
using UnityEngine;

public class SeparatorAttribute : PropertyAttribute
{
	public readonly string title;
	public SeparatorAttribute(string title) { this.title = title; }
}
