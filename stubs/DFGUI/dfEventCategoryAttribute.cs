// Stand-in for the DF-GUI kit's dfEventCategoryAttribute: tags an event delegate with the
// category name the kit's editor groups it under. Here it only stores the name.
using System;

[AttributeUsage(AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
public class dfEventCategoryAttribute : Attribute
{
	private string category;

	public dfEventCategoryAttribute(string category)
	{
		this.category = category;
	}

	public string Category
	{
		get { return category; }
	}
}
