using UnityEngine;

/// <summary>
/// Tag strings compared against GameObject tags by the gameplay scripts.
/// </summary>
public class Tags {
	public static readonly string playerModel = "PlayerModel";
	public static readonly string player = "Player";
	public static readonly string gameController = "GameController";
}
