/*
 * Makes this agent chase target each frame. Within stopping distance it switches the animator to
 * attacking; farther away it clears Attacking every frame.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public GameObject target;
	NavMeshAgent agent;
	float distance;
	bool check;
	void Start () {
		check = false;
		agent = transform.GetComponent<NavMeshAgent>();
	}
	
	void Update () {
		if(target){
			agent.SetDestination(target.transform.position);
			distance = Vector3.Distance(target.transform.position , transform.position);
			if (distance <= agent.stoppingDistance)
			{
				// check keeps the attack parameters from being set again on every frame while in
				// range.
				if(check == false)
				{
					check = true;
					transform.GetComponent<Animator>().SetBool("canidle",false);
					transform.GetComponent<Animator>().SetBool("Attacking",true);
				}
			}
			else
			{
				check = false;
				transform.GetComponent<Animator>().SetBool("Attacking",false);
			}
		}
	}
}
