/*
 * Places one web on a grid cell, hurts the player on every physics step the player stays in its
 * trigger, and shrinks it away when it dissolves. StartWeb refuses while a web is active.
 * DisolveNow clears the flag, passes the cell to TheEnemyAI.StopWebAttack, and then scales the web
 * to zero over disolveTime before hiding it.
 */
using System.Collections;
using UnityEngine;

public class Webs : MonoBehaviour {
	public EnemyAI TheEnemyAI;
	[Header("Seconds the web takes to disolve")]
	public float disolveTime = 0.5f;

	private int webX;
	private int webY;
	private bool webActive;

	public bool StartWeb(int x, int y, int texSet){
		if(webActive){
			return false;
		}
		webActive = true;
		webX = x;
		webY = y;
		transform.position = new Vector2(x + 0.5f, y + 0.5f);
		gameObject.SetActive(true);
		return true;
	}

	void OnTriggerStay2D(Collider2D collision){
		if(webActive && collision.CompareTag("ThePlayerTag")){
			TheEnemyAI.DamagePlayerOnWeb();
		}
	}

	public void DisolveNow(int type){
		if(!webActive){
			return;
		}
		webActive = false;
		TheEnemyAI.StopWebAttack(webX, webY);
		StartCoroutine(DisolveCO());
	}

	IEnumerator DisolveCO(){
		Vector3 startScale = transform.localScale;
		float startTime = Time.time;
		while(Time.time - startTime < disolveTime){
			transform.localScale = Vector3.Lerp(startScale, Vector3.zero, (Time.time - startTime) / disolveTime);
			yield return null;
		}
		gameObject.SetActive(false);
		// Restores the scale so that the next StartWeb shows the web at full size.
		transform.localScale = startScale;
	}
}
