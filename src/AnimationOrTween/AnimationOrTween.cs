using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween-activating event listener.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit. Inserting a member renumbers the later ones, and Unity stores enum
		/// fields as integers.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// Behavior to apply when the player hovers over the trigger.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are explicit, so reordering the members keeps Reverse -1, Toggle 0 and Forward 1.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Whether the tween should check if the game object is disabled before playing.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Whether the game object should be disabled after playback is complete.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These signs line up with Direction: -1 for reverse, 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
