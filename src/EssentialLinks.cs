using UnityEngine;

public enum AccountType {
	Android
}

public enum AccountNames {
	cybetec
}

/// <summary>
/// Opens the store pages: this game's, to rate it, and the publisher's, for more games.
/// </summary>
public class EssentialLinks : MonoBehaviour {

	public static EssentialLinks instance;

	void Awake () {
		instance = this;
	}

	public void Rate_Us(AccountType type){
		Application.OpenURL ("market://details?id=" + Application.identifier);
	}

	public void More_Games(AccountNames account, AccountType type){
		Application.OpenURL ("market://search?q=pub:" + account);
	}
}
