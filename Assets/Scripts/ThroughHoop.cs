/*
 * Scores balls entering the hoop trigger: a regular ball adds 1 and builds a streak, and a flame
 * ball adds 5 and resets the streak. After each entry it plays the net and applause sounds, stops
 * the particles 0.5 s later, and picks the next ball through NewBall.tempBasketBall.
 */
using UnityEngine;
[System.Serializable]
public class ThroughHoop : MonoBehaviour {

	public ParticleEmitter foamParticle ;
	public ParticleEmitter fireParticle ;
	
	public GameObject basketBall ;
	public GameObject flameBall ;
	
	[System.NonSerialized]
	public static int hitCount = 0 ;
	public bool running = false ;
	public int endBonusTime = 12 ;
	
	
	public AudioClip net;
	public AudioClip clapping;
	
	public void Awake()
	{
		NewBall.tempBasketBall = basketBall ;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnTriggerEnter (Collider other) 
	{
		
		////RELEASE CONFETTI WHEN BALL GOES FROM HOOP
		
			if(other.gameObject.name == "Flameball(Clone)")
			{
				fireParticle.emit = true ;
				hitCount = 0;				//IMPORTANT
				Score.score = Score.score + 5;
			}
			else if (other.gameObject.name == "Basketball(Clone)")
			{
				foamParticle.emit = true ;
				if( !running) StartTimer();
				hitCount ++ ;
				Score.score ++ ;
			}
		// After the rename, neither name test matches again, so each ball scores once.
		other.gameObject.name = "Dead Ball";
		audio.volume = 1;
		audio.PlayOneShot(net);
		audio.PlayOneShot(clapping);
		Invoke("removeGoalIndicator",0.5f);
		
		// Every fifth regular hit queues a flame ball, e.g. at hitCount 5 or 10. EndTimer clears
		// the count endBonusTime seconds after the hit that started the timer.
		if (hitCount > 0 && hitCount % 5 == 0)
			NewBall.tempBasketBall = flameBall ;
		else NewBall.tempBasketBall = basketBall;
		
	}
	

	
	public void StartTimer()
	{
		running = true;
		Invoke("EndTimer",endBonusTime);
	}
	
	public void EndTimer()
	{
			hitCount = 0 ;
			running = false;
	}
	
	public void removeGoalIndicator()
	{
		foamParticle.emit = false;
		fireParticle.emit = false;
	}
}
