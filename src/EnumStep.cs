/// <summary>
/// Config's step constants under the names the game scripts use.
/// </summary>
public static class EnumStep {
	/// <summary>
	/// The camera is free and the game waits for the first stick input.
	/// </summary>
	public const int FreeCam = Config.stepRotation;
	public const int PlayStade = Config.stepInGame;
	public const int GameOver = Config.stepFin;
	public const int SlowMotion = Config.stepSlowMotion;
	public const int GameOverAnim = Config.stepFinFailed;
}

/// <summary>
/// Config's mission type constants under the names the game scripts use.
/// </summary>
public static class EnumMissionsType {
	public const int Canadair = Config.typeCanadair;
}
