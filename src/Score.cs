/*
 * Caches the PlayerControl of the Player-tagged object in Awake, which requires such an object to
 * exist then. Each frame it copies score into previousScore whenever the two differ.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public int score;

	public UnityEngine.UI.Text targetText;

	private PlayerControl playerControl;

	private int previousScore;

	private void Awake()
	{
		playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}

	private void Update()
	{
		if (previousScore != score)
		{
			previousScore = score;
		}
	}
}
