namespace AnimationOrTween
{
	/// <summary>
	/// Which way the animation should play.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		/// <summary>
		/// Don't do anything if currently disabled.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Will enable the game object and play animation in reverse, effectively reversing the current action.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Will forcefully enable the object, use for animations which may have the object in a disabled state.
		/// </summary>

		IgnoreDisabledState = 2,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// Object will not be disabled, ever.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Game object will be disabled after reverse animation, make sure that your animations are fast (0.01 seconds) if you use this!
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Game object will be disabled after forward animation.
		/// </summary>

		DisableAfterForward = 1,
	}

	/// <summary>
	/// Start, end, or toggle.
	/// </summary>

	public enum Trigger
	{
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
}
