using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Flags can combine. For example, Left | Right is 3, and None (0) means no button.
/// </summary>
[Flags]
public enum dfMouseButtons
{
	None = 0,

	Left = 1,

	Right = 2,

	Middle = 4

}

#region Interfaces

/// <summary>
/// Interface for objects that are capable of dynamically instantiating
/// new controls
/// </summary>
public interface IDFControlHost
{
	
	dfControl AddPrefab( GameObject prefab );

	dfControl AddControl( Type controlType );

	void AddControl( dfControl child );

	T AddControl<T>() where T : dfControl;

}

/// <summary>
/// An interface to allow a single control to generate more than one render
/// buffer - for use with fonts that require multiple colors, etc.
/// </summary>
public interface IDFMultiRender
{
	/// <summary>
	/// Returns one render buffer per part, so a single control can draw with several materials.
	/// </summary>
	dfList<dfRenderData> RenderMultiple();
}

/// <summary>
/// Generic interface for dealing with touch input on multi-touch
/// capable platforms
/// </summary>
public interface IDFTouchInputSource
{
	
	int TouchCount { get; }

	IList<dfTouchInfo> Touches { get; }

	void Update();

	dfTouchInfo GetTouch( int index );

}

public interface IInputAdapter
{
	bool GetKeyDown( KeyCode key );

	bool GetKeyUp( KeyCode key );

	float GetAxis( string axisName );

	Vector2 GetMousePosition();

	bool GetMouseButton( int button );

	bool GetMouseButtonDown( int button );

	bool GetMouseButtonUp( int button );

}

/// <summary>
/// A value wrapper with a change flag, so callers can test HasChanged before reading Value.
/// </summary>
public interface IObservableValue
{
	bool HasChanged { get; }
	object Value { get; }
}

public interface IPoolable
{

	/// <summary>
	/// Hands the object back to its pool. It should not be used after this.
	/// </summary>
	void Release();

}

public interface IRendersText
{
	void UpdateFontInfo();
}

public interface IDataBindingComponent
{
	bool IsBound { get; }

	void Bind();

	void Unbind();
}
#endregion
