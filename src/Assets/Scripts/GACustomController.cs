/*
 * Sends battle analytics to GameAnalytics as design events, but only while isGameAnalyticsEnable
 * is set. The three public calls differ only in the action name they pass to Send. Awake stores
 * the newest instance in the static field and keeps its object across scene loads.
 */
using UnityEngine;

public class GACustomController : MonoBehaviour {

	public static GACustomController instance;
	public bool isGameAnalyticsEnable = true;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Send(string action, int player1, int player2, int levelAI, bool feedback, int turn, short round) {
		if (isGameAnalyticsEnable) {
			// The turn goes as the event's value and the rest join into its id, for example
			// Battle:Attack:P1_2:P2_0:AI_1:Feedback_True:Round_3.
			GameAnalytics.NewDesignEvent("Battle:" + action + ":P1_" + player1 + ":P2_" + player2 + ":AI_" + levelAI + ":Feedback_" + feedback + ":Round_" + round, turn);
		}
	}

	public void Attack_CustomEvent(int player1, int player2, int levelAI, bool feedback, int turn, short round) {
		Send("Attack", player1, player2, levelAI, feedback, turn, round);
	}

	public void Card_CustomEvent(int player1, int player2, int levelAI, bool feedback, int turn, short round, CardType type) {
		Send("Card_" + type, player1, player2, levelAI, feedback, turn, round);
	}

	public void Exchange_CustomEvent(int player1, int player2, int levelAI, bool feedback, int turn, short round, int type) {
		Send("Exchange_" + type, player1, player2, levelAI, feedback, turn, round);
	}
}
