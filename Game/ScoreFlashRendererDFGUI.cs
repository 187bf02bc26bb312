/*
 * Shows a score message through a dfLabel: the label is taken from this object when not assigned,
 * and CreateInstance clones this object under a given parent. Initialize sets width, text and
 * alignment from the message. UpdateMessage then applies visibility, text, optional color,
 * anchor-adjusted position, scale and rotation. Scaling uses the local scale recorded in Awake.
 */
using UnityEngine;
using NarayanaGames.Common.UI;
using NarayanaGames.ScoreFlashComponent;

public class ScoreFlashRendererDFGUI : ScoreFlashRendererBase
{

	public dfLabel dfGuiLabel; // if this is not set, then this will try to get the label component.
	/// <summary>
	/// Captured once in Awake, so UpdateMessage scales relative to the object's starting scale
	/// instead of compounding earlier scaling.
	/// </summary>
	Vector3 originalScale;
	public bool canUpdateColor = true; 
	public override bool UsesGUISkin {
		get { return false; }
	}

	public override bool RequiresCustomParent { get { return true; } }
	
	public void Awake()
	{
               if (dfGuiLabel == null)
                       dfGuiLabel = GetComponent<dfLabel>();
		originalScale = transform.localScale;
	}
	
	public override ScoreFlashRendererBase CreateInstance(Transform parent)
	{
               // Layers are set on the source before Instantiate, so the clone starts on the
               // parent's layer.
               gameObject.layer = parent.gameObject.layer;
               if (dfGuiLabel != null && dfGuiLabel.gameObject != null)
                       dfGuiLabel.gameObject.layer = parent.gameObject.layer;
		ScoreFlashRendererBase s = ((GameObject)Instantiate(gameObject)).GetComponent<ScoreFlashRendererDFGUI>();
		s.transform.parent = parent;
		// Vector2.zero converts to a zero Vector3, which places the clone at the parent's origin.
		s.transform.localPosition = Vector2.zero;
		return s;
	}
	
	public override void Initialize(ScoreMessage msg)
	{				
               // Width comes from MaxWidth, while the label's current height is kept.
               dfGuiLabel.Size = new Vector2(msg.MaxWidth, dfGuiLabel.Size.y);
               dfGuiLabel.Text = msg.Text;
               dfGuiLabel.Pivot = (dfPivotPoint)NGAlignment.ConvertAlignment(msg.InnerAnchor, NGAlignment.AlignmentType.Horizontal);
               dfGuiLabel.TextAlignment = (TextAlignment)NGAlignment.ConvertAlignment(msg.InnerAnchor, NGAlignment.AlignmentType.Text);
               var vertAlign = NGAlignment.Vertical(msg.InnerAnchor);
               // Any vertical value other than these three leaves the previous VerticalAlignment
               // unchanged.
               switch (vertAlign)
               {
                       case NGAlignment.VerticalAlign.Top:
                               dfGuiLabel.VerticalAlignment = dfVerticalAlignment.Top;
                               break;
                       case NGAlignment.VerticalAlign.Middle:
                               dfGuiLabel.VerticalAlignment = dfVerticalAlignment.Middle;
                               break;
                       case NGAlignment.VerticalAlign.Bottom:
                               dfGuiLabel.VerticalAlignment = dfVerticalAlignment.Bottom;
                               break;
               }
       }
	
	public override Vector2 GetSize(ScoreMessage msg)
	{
		dfGuiLabel.Text = msg.Text;
		return dfGuiLabel.Size;
	}
	
	public override void UpdateMessage(ScoreMessage msg)
	{
                dfGuiLabel.IsVisible = msg.IsVisible;
                dfGuiLabel.Text = msg.Text;
                // When false, the label keeps whatever color it already has.
                if (canUpdateColor)
                        dfGuiLabel.Color = msg.CurrentTextColor;
                dfGuiLabel.PerformLayout();
                Vector2 offset = NGAlignment.GetAlignBasedOffset(msg.InnerAnchor, msg.Position);
                // The anchor-based offset is added to the message position, and z is fixed at 0.
                dfGuiLabel.RelativePosition = new Vector3(msg.Position.x + offset.x, msg.Position.y + offset.y, 0);
                transform.localScale = msg.Scale * originalScale;
                // The angle is negated, so a positive msg.Rotation becomes a negative z rotation.
                transform.localRotation = Quaternion.Euler(0, 0, -msg.Rotation);
        }
}
