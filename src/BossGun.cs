/*
 * Fires a boss's bullet patterns as an endless cycle of waves. After a two-second delay the first
 * entry of listShotModule is fired. Each pattern coroutine, or a timer for the multi-spiral
 * patterns, calls OnShotWaveEnd when it finishes, which steps to the next module (wrapping to the
 * first) and fires it. Shot maps a module's shot type to one pattern coroutine and its settings,
 * adding the campaign difficulty level to the module's way count. Every pattern spawns pooled
 * BossBullet objects at the boss position, gives them the module sprite or a default one, and
 * passes direction and motion settings to SetBullet. The hole patterns share the hole centre and
 * size fields, and the fan and ring coroutines share listBullet to gather a wave's bullets before
 * they turn homing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossGun : MonoBehaviour {

    /// <summary>
    /// Waves fired in order and then repeated; ShotCrt reads entry 0, so the list needs at least
    /// one module by the time that two-second wait ends.
    /// </summary>
    public List<BossShotModule> listShotModule;

	private List<BossBullet> listBullet = new List<BossBullet>();

	/// <summary>
	/// Passed unchanged to every bullet's SetBullet call.
	/// </summary>
	public int bossId;	

	/// <summary>
	/// Index into listShotModule of the wave now firing; it starts at 0 and only OnShotWaveEnd
	/// moves it.
	/// </summary>
	private int shotWaveCount;
	
	/// <summary>
	/// Centre in degrees of the gap that CircleHoleShot and MultiCircleShot leave in their rings;
	/// both wrap it into 0 to 360 and write it back before use.
	/// </summary>
	[Range(0, 360)]
    public float _HoleCenterAngle = 180;

    /// <summary>
    /// Total width in degrees of that gap, split evenly about the centre, so 20 leaves 10 degrees
    /// on each side.
    /// </summary>
    [Range(0, 360)]
    public float _HoleSize = 20;

	// Use this for initialization
	void Start () {
		// Starts the chain of waves; every later wave is started from OnShotWaveEnd.
		StartCoroutine(ShotCrt());
	}

    /// <summary>
    /// Fires the module at the current index, which is the first one when started from Start.
    /// </summary>
    IEnumerator ShotCrt()
    {
        yield return new WaitForSeconds(2f);
        Shot(listShotModule[shotWaveCount]);
    }
	
	private void Shot(    BossShotModule shotModule)
	{
		int way = shotModule.wayCount;
		// Ways grow with campaign difficulty: a module with 3 ways keeps 3 at difficulty 1 and
		// fires 5 at difficulty 3. Only the n-way, looped spiral and multi-circle patterns read
		// this value.
		way += GameManager.difficultLevelCampaign - 1;

		BossShotType shotType = shotModule.shotType;

		switch (shotType)
		{
			case BossShotType.LINEAR:
				// Straight stream at rotation 0; LINER_TARGET below differs only by passing target
				// true to SetBullet.
				StartCoroutine(
				ShotLiner(
					shotModule.bulletSpr, 
					bossId,
					shotModule.bulletCount, 
					shotModule.delayStartShot, 
					shotModule.delayShot, 
					shotModule.bulletSpeed, 
					false, 
					shotModule.isHoming)
				);
				break;
			case BossShotType.LINER_TARGET:
				StartCoroutine(
					ShotLiner(
						shotModule.bulletSpr, 
						bossId, 
						shotModule.bulletCount, 
						shotModule.delayStartShot, 
						shotModule.delayShot, 
						shotModule.bulletSpeed, 
						true, 
						shotModule.isHoming)
					);
				break;
			case BossShotType.CIRCLE_HOLE:
				StartCoroutine(
					CircleHoleShot(                 
						shotModule.bulletSpr,
						bossId,
						shotModule.bulletCount, 
						shotModule.delayStartShot, 
						shotModule.delayShot, 
						shotModule.bulletSpeed, 
						false, 
						shotModule.isHoming)
					);
				break;
			case BossShotType.CIRCLE_HOLE_TARGET:
				StartCoroutine(
					CircleHoleShot(                      
						shotModule.bulletSpr,
						bossId,
						shotModule.bulletCount, 
						shotModule.delayStartShot, 
						shotModule.delayShot, 
						shotModule.bulletSpeed, 
						true, 
						shotModule.isHoming)
					);
				break;
			// Fan of way bullets spaced by the module's wayRot, repeated bulletInWayCount times.
			case BossShotType.NWAY:			
				StartCoroutine(
					NwayShot(
						shotModule.bulletSpr,
						bossId,
						way, 
						shotModule.bulletInWayCount, 
						shotModule.delayStartShot,
						shotModule.delayShot, 
						shotModule.bulletSpeed, 
						false,						
						false, 
						shotModule.wayRot,
						shotModule.isHoming)
					);
				break;
			case BossShotType.SPIRAL:
				// The single spiral is the only spiral that ends its own wave, through callOnEnd
				// true; it starts at -90, so its first bullet goes at -80.
				StartCoroutine(
					SpiralShot(
						shotModule.bulletSpr,
						bossId,
						shotModule.bulletCount, 
						-90,
						shotModule.delayStartShot,
						shotModule.delayShot, 
						shotModule.bulletSpeed, 
						true))
					;				
				break;
			case BossShotType.SPIRAL_MULTI:
				// Each of the way spirals starts 7 degrees after the last, so 3 ways start at -53,
				// -46 and -39. These spirals don't call OnShotWaveEnd, so one timer ends the wave
				// instead of one call per spiral.
				float rot = -60;
				for (int i = 0; i < way; i++)
				{					
					rot += 7;
					StartCoroutine(
						SpiralShot(
							shotModule.bulletSpr,
							bossId,
							shotModule.bulletCount, 
							rot,
							shotModule.delayStartShot,
							shotModule.delayShot, 
							shotModule.bulletSpeed)
						);
				}
				// The timer equals one spiral's run time: delayStartShot plus bulletCount waits of
				// delayShot. For example, 20 bullets 0.1 seconds apart after a 1 second start end
				// the wave after 3 seconds. Invoke finds OnShotWaveEnd by name, so the method name
				// must stay in step with this string.
				Invoke("OnShotWaveEnd", shotModule.delayShot * shotModule.bulletCount + shotModule.delayStartShot);
				break;
			case BossShotType.SPIRAL_MULTI_WAVE:
				// Same 7-degree staggering from -20, so 3 ways start at -13, -6 and 1; isWave
				// makes each spiral swing about its start instead of turning.
				rot = -20;
				for (int i = 0; i < way; i++)
				{					
					rot += 7;
					StartCoroutine(SpiralShot(
							shotModule.bulletSpr,
							bossId,
							shotModule.bulletCount, 
							rot,
							shotModule.delayStartShot,
							shotModule.delayShot, 
							shotModule.bulletSpeed,															    
							incMove:7,
							isWave : true)
						);
				}
				Invoke("OnShotWaveEnd", shotModule.delayShot * shotModule.bulletCount + shotModule.delayStartShot);
				break;
			case BossShotType.SPIRAL_NWAY:
				// Spirals spaced evenly round the circle, so 4 ways start at 90, 180, 270 and 360.
				// With way 0 the loop body never runs, so the division is never reached.
				rot = 0;
				for (int i = 0; i < way; i++)
				{					
					rot += 360f / way;
					StartCoroutine(SpiralShot(
							shotModule.bulletSpr,
							bossId,
							shotModule.bulletCount, 
							rot,
							shotModule.delayStartShot,
							shotModule.delayShot, 
							shotModule.bulletSpeed)
						);
				}
				Invoke("OnShotWaveEnd", shotModule.delayShot * shotModule.bulletCount + shotModule.delayStartShot);
				break;
			case BossShotType.SPIRAL_ROTATE:
				// Same even spacing as SPIRAL_NWAY, with isRotateMove and an incMove of 1 handed
				// to each bullet; the bounce variant below uses 3 and adds isBounce.
				rot = 0;
				for (int i = 0; i < way; i++)
				{					
					rot += 360f / way;
					StartCoroutine(SpiralShot(
							shotModule.bulletSpr,
							bossId,
							shotModule.bulletCount, 
							rot,
							shotModule.delayStartShot, 
							shotModule.delayShot, 
							shotModule.bulletSpeed,													
							incMove : 1,
							isRotateMove : true 
							 )
						);
				}
				Invoke("OnShotWaveEnd", shotModule.delayShot * shotModule.bulletCount + shotModule.delayStartShot);
				break;			
			case BossShotType.SPIRAL_ROTATE_BOUNCE:
				rot = 0;
				for (int i = 0; i < way; i++)
				{					
					rot += 360f / way;
					StartCoroutine(SpiralShot(
					       shotModule.bulletSpr,
					       bossId,
					       shotModule.bulletCount, 
					       rot,
					       shotModule.delayStartShot, 
					       shotModule.delayShot, 
					       shotModule.bulletSpeed,													
					       incMove : 3,
					       isRotateMove : true,
					       isBounce : true
					       )
					       );
				}
				Invoke("OnShotWaveEnd", shotModule.delayShot * shotModule.bulletCount + shotModule.delayStartShot);
				break;
			case BossShotType.SPIRAL_NAWAY_MULTI:
				break;
			case BossShotType.NWAY_SIN:
				// Fan with a fixed 7-degree spacing in place of the module's wayRot, with each
				// bullet switched to sine motion.
				StartCoroutine(NwayShot(				      
				      shotModule.bulletSpr,
				      bossId,
				      way, 
				      shotModule.bulletInWayCount,
				      shotModule.delayStartShot, 
				      shotModule.delayShot, 
				      shotModule.bulletSpeed,
				      false,				      
				      isSinWave :true, 
				      wayRot: 7f,
				      isHoming: shotModule.isHoming)
				);
				break;
			case BossShotType.RANDOM:
				// RandomShot takes no delay or speed from the module; it picks both at random for
				// each bullet.
				StartCoroutine(RandomShot(shotModule.bulletSpr, bossId, shotModule.bulletCount, shotModule.delayStartShot, false));
				break;
			case BossShotType.SIN:
				StartCoroutine(SinWaveShot(shotModule.bulletSpr, bossId, shotModule.bulletCount, shotModule.delayStartShot, shotModule.delayShot, shotModule.bulletSpeed, false));
				break;
			case BossShotType.SIN_TARGET:
				StartCoroutine(SinWaveShot(shotModule.bulletSpr, bossId, shotModule.bulletCount, shotModule.delayStartShot, shotModule.delayShot, shotModule.bulletSpeed, true));
				break;
			case BossShotType.MOVE_TO_PLAYER:
				StartCoroutine(MoveToPlayerShot(shotModule.bulletSpr,
				                                bossId,
				                                shotModule.bulletCount,
				                                shotModule.delayStartShot,
				                                shotModule.delayShot,
				                                shotModule.bulletSpeed));
				break;
			case BossShotType.MULTI_CIRCLE:
				// bulletInWayCount rings of way bullets, each with the hole left out; the two
				// variants below add rotation or pass the sine flag.
				StartCoroutine(MultiCircleShot(
				       	shotModule.bulletSpr, 
				        bossId,
				       	shotModule.delayStartShot,
				       	shotModule.delayShot,
				       	way, 
				       	shotModule.bulletInWayCount,
				      	shotModule.bulletSpeed,
				       	false,
				       	isSinWave :false																
				       )
				);
                break;
            case BossShotType.MULTI_CIRCLE_ROTATE:
                StartCoroutine(MultiCircleShot(
                	shotModule.bulletSpr,
                   	bossId,
                   	shotModule.delayStartShot,
                   	shotModule.delayShot,
                   	way,
                   	shotModule.bulletInWayCount,
                   	shotModule.bulletSpeed,
                   	true,
                   	rotInc : 1f,
                   	isSinWave: false    
                )
                );
                break;              
            case BossShotType.MULTI_CIRCLE_SIN:
                StartCoroutine(MultiCircleShot(
				       	shotModule.bulletSpr,
				        bossId,
				       	shotModule.delayStartShot,
				       	shotModule.delayShot,
				       	way, 
				       	shotModule.bulletInWayCount,
				      	shotModule.bulletSpeed,
				       	false,
				       	rotInc : 0,
				       	isSinWave :true																
				       )
				);
                break;                              
			case BossShotType.RANDOM_360:
				// The module's delayShot becomes the longest random gap, and bulletSpeed becomes
				// the centre of the random speed range.
				StartCoroutine(Random360Shot(
				      shotModule.bulletSpr,
				      bossId,
				      shotModule.delayStartShot,
				      shotModule.bulletCount,
				      shotModule.delayShot,																 
				      shotModule.bulletSpeed,
				      shotModule.isHoming)
				);
				break;
			// Same ring as CIRCLE_HOLE, but homing is switched on whatever the module's isHoming
			// says.
			case BossShotType.CIRCLE_HOLE_HOMING:
				StartCoroutine(
					CircleHoleShot(
						shotModule.bulletSpr,
						bossId,
						shotModule.bulletCount, 
						shotModule.delayStartShot, 
						shotModule.delayShot, 
						shotModule.bulletSpeed, 
						false, 
						true)
					);
				break;
		}
	}

    /// <summary>
    /// Pattern coroutines call this when a wave finishes, either directly or through the Invoke
    /// timers in Shot. It advances the index, wrapping from the last module back to 0 (with 3
    /// modules: 0, 1, 2, 0, ...), and fires the next wave at once.
    /// </summary>
    void OnShotWaveEnd()
    {
        if (shotWaveCount < listShotModule.Count - 1)
        {
            shotWaveCount++;
        }
        else
        {
            shotWaveCount = 0;
        }
        Shot(listShotModule[shotWaveCount]);
    }    

	/// <summary>
	/// Fires bulletCount bullets one after another at rotation 0, delayShot apart, and then ends
	/// the wave.
	/// </summary>
	IEnumerator ShotLiner(Sprite bulletSpr,
	                       int bossId,
	                      int bulletCount, 
	                      float delayStartShot, 
	                      float delayShot, 
	                      float speed, 
	                      bool target = false,
	                      bool isHoming = false)
	{
		yield return new WaitForSeconds(delayStartShot);	

		int tempCount = bulletCount;
		
		// With homing, a bullet turns homing after 8/(speed/2) seconds, that is 16/speed: 4
		// seconds at speed 4, so faster bullets home sooner.
		float delayHoming = 8f;
		while (tempCount > 0)
		{

			var bullet = PoolManager.Spawn<BossBullet>("BossBullet", transform.position, Quaternion.Euler(0, 0, 0), null);
			if (bullet != null)
			{

			    if(bulletSpr != null)
			    {
			   	    bullet.render.sprite = bulletSpr;
			    }
			    else
			    {
			        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
			    }
				

				if (target)
				{
					bullet.SetBullet(bossId,speed, 0, true);
				}
				else
				{
					bullet.SetBullet(bossId,speed, 0, false);   
				}
				
				// The count drops only when the pool returns a bullet, so a failed spawn is tried
				// again after the next delay rather than counted.
				tempCount--;

				if (isHoming)
				{                    
                    
					// The timer is set on the bullet's own component, so it runs on the bullet
					// rather than on this gun.
					bullet.Invoke("SetHoming", (delayHoming/(speed/2)));
				}

			}

			yield return new WaitForSeconds(delayShot);
		}
		
		// Reached after the final delay, so the next wave starts delayShot after the last bullet.
		OnShotWaveEnd();
	}

    /// <summary>
    /// Fires one ring of bulletCount evenly spaced bullets all at once, leaving out those inside
    /// the hole, and ends the wave before any homing step.
    /// </summary>
    IEnumerator CircleHoleShot(Sprite bulletSpr,
    							int bossId,
                                int bulletCount, 
                                float delayStartShot,
                                float delayShot, 
                                float speed, 
                                bool target = false,
							    bool isHoming = false)
    {
        yield return new WaitForSeconds(delayStartShot);

		// Wrapping first keeps the hole tests below working on a centre between 0 and 360.
		_HoleCenterAngle = Get360Angle(_HoleCenterAngle);
		float zMin = _HoleCenterAngle - _HoleSize / 2;
		float zMax = _HoleCenterAngle + _HoleSize / 2;
        // With 36 bullets the step is 10 degrees; a centre of 180 and size 20 gives a hole from
        // 170 to 190, so the bullets at 170, 180 and 190 are skipped and 33 are fired.
        float angleInc = 360f / bulletCount;

		// listBullet is a shared field that the next wave clears and refills, so the homing step
		// below works on its own copy of this wave's bullets.
		listBullet.Clear();

        for (int i = 0; i < bulletCount; i++)
        {
            float rot = angleInc * i;
            // The hole wraps past 0 and 360, e.g. a centre of 5 with size 20 also skips 355.
            if ((zMin <= rot && rot <= zMax) || rot + 360 <= zMax || rot - 360 >= zMin)
            {
                continue;
            }            	
            
			var bullet = PoolManager.Spawn<BossBullet>("BossBullet", transform.position, Quaternion.Euler(0, 0, rot), null);
            if (bullet != null)
			{
				if(bulletSpr != null)
			    {
			   	    bullet.render.sprite = bulletSpr;
			    }
			    else
			    {
			        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
			    }	
                listBullet.Add(bullet);			
			    if (bullet != null)
			    {
				    bullet.SetBullet(bossId, speed, rot, false);					
			    }
			    else
			    {				
				    break;
			    }	
				
			}
		}
		List<BossBullet> waveBullets = new List<BossBullet>(listBullet);
		// The next wave starts now, without waiting for the homing delay below; this coroutine
		// keeps running only to switch this wave's bullets to homing.
		OnShotWaveEnd();
		
		if (isHoming)
		{
			// Homing begins 1 second after the ring is fired, for every bullet gathered in the
			// copy.
			yield return new WaitForSeconds(1f);

			for (int i = 0; i < waveBullets.Count; i++)
			{
				waveBullets[i].SetHoming();
			}
		}
    }
   

	/// <summary>
	/// Fires bulletInWay volleys, delayShot apart, where each volley is a fan of wayCount bullets
	/// centred on rotation 0 and spaced wayRot degrees.
	/// </summary>
	IEnumerator NwayShot(Sprite bulletSpr,
	                      int bossId,
	                      int wayCount,
	                      int bulletInWay, 
	                      float delayStartShot, 
	                      float delayShot, 
	                      float speed, 
	                      bool target,	                      
	                      bool isSinWave = false, 
	                      float wayRot = 7f,
	                      bool isHoming = false)
	{
		yield return new WaitForSeconds(delayStartShot);

		int tempBulletInWay = bulletInWay;
		
		// Cleared after the start delay, so the list gathers only this wave's bullets.
		listBullet.Clear();

		while (tempBulletInWay > 0)
		{				
			for (int i = 0; i < wayCount; i++)
			{
				// 3 ways at 7 degrees give -10.5 + 3.5 = -7, then 0 and 7. An even count such as 2
				// gives -3.5 and 3.5, so no bullet flies straight at 0.
				float rot = -(wayCount * wayRot) / 2 + i * wayRot + wayRot / 2;
				
				var bullet = PoolManager.Spawn<BossBullet>("BossBullet", transform.position, Quaternion.Euler(0, 0, rot), null);
				if (bullet != null)
				{
					if(bulletSpr != null)
				    {
				   	    bullet.render.sprite = bulletSpr;
				    }
				    else
				    {				    	
				        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
				    }
					listBullet.Add(bullet);
					
					if (target)
					{						
						bullet.SetBullet(bossId,speed, 0, true);
					}
					else
					{
						bullet.SetBullet(bossId, speed, 0);
					}

					if (isSinWave)
					{
						bullet.SetSinBullet();
					}
				}
			}
			yield return new WaitForSeconds(delayShot);
			// The wait comes before the count drops, so the wave ends delayShot after the last
			// volley.
			tempBulletInWay -= 1;
		}
		// Another wave may clear and refill listBullet during the homing wait.
		List<BossBullet> waveBullets = new List<BossBullet>(listBullet);
		OnShotWaveEnd();

		if (isHoming)
		{
			// Homing starts 7/(speed/2) seconds after the wave ends, that is 14/speed: 3.5 seconds
			// at speed 4.
			yield return new WaitForSeconds(7f / (speed / 2));

			for (int i = 0; i < waveBullets.Count; i++)
			{
				waveBullets[i].SetHoming();
			}
		}
	
	}

	/// <summary>
	/// Sprays bulletCount bullets forward at random angles, speeds and gaps, then ends the wave.
	/// </summary>
	IEnumerator RandomShot(Sprite bulletSpr,
	                       int bossId,
	                       int bulletCount, 
	                       float delayStartShot, 
	                       bool target)
	{
		float min = 7f;
		float max = 10f;
		float minDelay = 0.01f;
		float maxDelay = 0.1f;
		yield return new WaitForSeconds(delayStartShot);
		
		for (int i = 0; i < bulletCount; i++)
		{
			// Unity's integer overload of Random.Range excludes its upper bound, so angles are
			// whole degrees from -45 to 44.
			float rot = Random.Range(-45, 45);
			// The bullet speed, picked between 7 and 10.
			float speed = Random.Range(min, max);
			// Each gap to the next bullet is picked between 0.01 and 0.1 seconds.
			float nextShotDelay = Random.Range(minDelay, maxDelay);
			
			var bullet = PoolManager.Spawn<BossBullet>("BossBullet", transform.position, Quaternion.Euler(0, 0, rot), null);
			if (bullet != null)
			{
				if(bulletSpr != null)
			    {
			   	    bullet.render.sprite = bulletSpr;
			    }
			    else
			    {				    
			        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
			    }

				bullet.SetBullet(bossId,speed, 0);				
			}
			
			yield return new WaitForSeconds(nextShotDelay);
		}
		
		OnShotWaveEnd();
	}

	/// <summary>
	/// Fires bulletCount bullets delayShot apart, changing the aim for each shot; the aim, target,
	/// isRotateMove, incMove and isBounce are passed to SetBullet for every bullet.
	/// </summary>
	IEnumerator SpiralShot(Sprite bulletSpr,
	                        int bossId,
	                       int bulletCount,
	                       float startRot,
	                       float delayStartShot, 
	                       float delayShot,
	                       float speed,
	                       bool callOnEnd = false,
	                       bool target = false,
	                       bool isRotateMove = false,
	                       float incMove = 0,
	                       bool isWave = false,
	                       bool isBounce = false)
	{
		yield return new WaitForSeconds(delayStartShot);

		float rot = startRot;
		float incSin = 0;
		for (int i = 0; i < bulletCount; i++)
		{
			if (isWave)
			{
				incSin += 0.3f;
				// Wave mode swings the aim up to 20 degrees either side of startRot; the phase
				// grows by 0.3 per bullet, so one full swing takes about 21 bullets.
				rot = startRot + 20 * Mathf.Sin(incSin);
			}
			else
			{
				// Otherwise the aim turns 10 degrees per bullet, starting 10 past startRot, so 36
				// bullets make one full turn.
				rot += 10;
			}
			
			var bullet = PoolManager.Spawn<BossBullet>("BossBullet",transform.position, Quaternion.Euler(0, 0, rot), null);
			if (bullet != null)
			{
			    if(bulletSpr != null)
			    {
			   	    bullet.render.sprite = bulletSpr;
			    }
			    else
			    {				    
			        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
			    }
				
				bullet.SetBullet(bossId,speed, rot,target, isRotateMove,incMove , isBounce);
            }

            yield return new WaitForSeconds(delayShot);
		}

        // Only the single SPIRAL pattern sets this; Shot times the end of the other spiral waves
        // itself.
        if(callOnEnd)
        {
		    OnShotWaveEnd();
        }    		
	}	

	

    /// <summary>
    /// Stream at rotation 0 in which each bullet is switched to sine motion after SetBullet, the
    /// same order NwayShot uses.
    /// </summary>
    IEnumerator SinWaveShot(Sprite bulletSpr, 
                             int bossId, 
                             int bulletCount,
                             float delayStartShot,
                             float delayShot, 
                             float speed, 
                             bool target)
    {
        yield return new WaitForSeconds(delayStartShot);

        for (int i = 0; i < bulletCount; i++)
        {           
			var bullet = PoolManager.Spawn<BossBullet>("BossBullet",transform.position, Quaternion.Euler(0, 0, 0), null);
  		
			if (bullet != null)
			{
			    if(bulletSpr != null)
			    {
			   	bullet.render.sprite = bulletSpr;
			    }
			    else
			    {
			        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
			    }
				
				bullet.SetBullet(bossId,speed, 0,target);
				bullet.SetSinBullet();
			}	

			yield return new WaitForSeconds(delayShot);
        }

		OnShotWaveEnd();
    }

	/// <summary>
	/// Stream of bulletCount bullets, each told to move toward the player right after SetBullet.
	/// </summary>
	IEnumerator MoveToPlayerShot(Sprite bulletSpr,
	                              int bossId,
	                             int bulletCount,
	                             float delayStartShot,
	                              float delayShot,
	                              float speed)
	{						
		yield return new WaitForSeconds(delayStartShot);

		for (int i = 0; i < bulletCount; i++)
		{
			var bullet = PoolManager.Spawn<BossBullet>("BossBullet", transform.position, Quaternion.Euler(0, 0, 0), null);
			if (bullet != null)
			{

			    if(bulletSpr != null)
			    {
			   	    bullet.render.sprite = bulletSpr;
			    }
			    else
			    {				    
			        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
			    }
				
				bullet.SetBullet(bossId,speed, 0);
				bullet.SetMoveToPlayer();
            }		
			yield return new WaitForSeconds(delayShot);
		}
		
		OnShotWaveEnd();
	}

	/// <summary>
	/// Fires bulletInWay rings delayShot apart; each ring holds way evenly spaced bullets with the
	/// hole left out.
	/// </summary>
	IEnumerator MultiCircleShot(Sprite bulletSpr,
	                             int bossId,
	                            float delayStartShot, 
	                            float delayShot, 
	                            int way, 
	                            int bulletInWay, 
	                            float speed, 
	                            bool isRotate = false, 
	                            float rotInc = 1.0f, 
	                            bool isSinWave = false)
	{
		yield return new WaitForSeconds(delayStartShot);

		for (int i = 0; i < bulletInWay; i++)
		{			
			
			// The hole is read and wrapped again for each ring, so a change to the centre or size
			// between rings shows up in the next ring.
			_HoleCenterAngle = Get360Angle(_HoleCenterAngle);
			
			float zMin = _HoleCenterAngle - _HoleSize / 2;
			float zMax = _HoleCenterAngle + _HoleSize / 2;
			
			// With 12 ways the bullets are 30 degrees apart; a hole at 180 with size 20 skips only
			// the bullet at 180, so 11 fly per ring.
			float angleInc = 360f / way;
			
			for (int j = 0; j < way; j++)
			{
				float angle = angleInc * j;
				if ((zMin <= angle && angle <= zMax) || angle + 360 <= zMax || angle - 360 >= zMin)
				{
					continue;
				}
				
				var bullet = PoolManager.Spawn<BossBullet>("BossBullet",transform.position, Quaternion.Euler(0, 0, angle), null);
				if (bullet != null)
				{

				    if(bulletSpr != null)
				    {
				   	    bullet.render.sprite = bulletSpr;
				    }
				    else
				    {
				        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
				    }
					if (bullet != null)
					{
						bullet.SetBullet(bossId, speed, angle, false, isRotate, rotInc);
					}
					else
					{										
						break;
					}
				}
			}
			yield return new WaitForSeconds(delayShot);
		}
		
		OnShotWaveEnd();		
	}

	/// <summary>
	/// Fires bulletCount bullets in any direction with random speeds and gaps, optionally homing
	/// each one, then ends the wave.
	/// </summary>
	IEnumerator Random360Shot(Sprite bulletSpr,
	                           int bossId,
	                           float delayStartShot,
	                          int bulletCount,
	                           float delayShotMax = 0.1f,
	                           float speedMax = 4f,
	                           bool isHoming = false)
	{
		// Speeds are picked within 5 of speedMax, so a bulletSpeed of 6 gives speeds from 1 to 11.
		float minSpd = speedMax - 5;
		float maxSpd = speedMax + 5;
		
		float delayShotMin = 0.01f;
		
		float delayShot = delayShotMax;
		
		yield return new WaitForSeconds(delayStartShot);
		
		for (int i = 0; i < bulletCount; i++)
		{
			// Integer Random.Range gives whole degrees from -360 to 359, which covers the full
			// circle twice.
			float rot = Random.Range(-360, 360);	
			
			float speed = Random.Range(minSpd, maxSpd);
			// Each gap to the next bullet falls between 0.01 seconds and delayShotMax.
			float nextShotDelay = Random.Range(delayShotMin, delayShot);
			
			var bullet = PoolManager.Spawn<BossBullet>("BossBullet",transform.position, Quaternion.Euler(0, 0, rot), null);
			if (bullet != null)
			{
			    if(bulletSpr != null)
			    {
			   	    bullet.render.sprite = bulletSpr;
			    }
			    else
			    {
			        bullet.render.sprite = GameDefine.instance.defaultBossBulletSpr;
			    }
				bullet.SetBullet(bossId, speed);
				var delayHoming = 2f;
				
				// With isHoming, each bullet from this pattern is set to homing 2 seconds after it
				// spawns.
				if (isHoming)
				{
					bullet.Invoke("SetHoming" , delayHoming);
				}
			}
			
			yield return new WaitForSeconds(nextShotDelay);
		}
		
		OnShotWaveEnd();
	}



    /// <summary>
    /// Wraps an angle into 0 to 360 by adding or removing whole turns: -30 becomes 330 and 725
    /// becomes 5. Both 0 and 360 are returned unchanged, and the hole tests handle either.
    /// </summary>
    public static float Get360Angle(float angle)
    {
        while (angle < 0)
        {
            angle = angle + 360f;
        }

        while (360 < angle)
        {
            angle = angle - 360f;
        }

        return angle;
    }    

}
