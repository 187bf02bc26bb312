// Stand-in for the DF-GUI kit's dfEventCategoryAttribute: tags an event delegate with the category
// that the kit's editor groups it under. Nothing here reads it.
using System;

[AttributeUsage(AttributeTargets.Delegate)]
public class dfEventCategoryAttribute : Attribute
{
	public dfEventCategoryAttribute(string category)
	{
	}
}
