namespace AnimationOrTween
{
	/// <summary>
	/// Tween player direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and +1, so the sign alone gives the direction; Toggle sits at
		/// zero between them.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	/// <summary>
	/// Used to specify the behaviour to happen when enabling an object that has a play forward, play reverse, or toggle tween.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Zero, so an unset field of this type means no action.
		/// </summary>
		DoNothing = 0,
		/// <summary>
		/// Set the state to match the tween behaviour first, then play, effectively 'restarting' it.
		/// </summary>
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Defines a behaviour to execute after the final animation transition (forward or reverse) has completed.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Do not attempt to disable / destroy the game object.
		/// </summary>
		DoNotDisable = 0,
		/// <summary>
		/// Disable the game object after the forward transition has finished playing.
		/// </summary>
		DisableAfterForward = 1,
		/// <summary>
		/// Disable the game object after the reverse transition has finished playing.
		/// </summary>
		DisableAfterReverse = -1,
	}

	/// <summary>
	/// The conditions that can trigger a UIPlayTween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// These members have no explicit values, so each takes its position as its value;
		/// inserting one shifts every value after it.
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
}
