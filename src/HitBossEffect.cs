/*
 * Pooled boss hit effect that returns itself to the pool one second after each enable; SetColor
 * tints the start color of every child particle system collected in Awake.
 */
using UnityEngine;

public class HitBossEffect : MonoBehaviour
{
	private Transform mTransform;

	private Vector3 posTemp;

	private ParticleSystem[] partiS;

	private void Awake()
	{
		this.partiS = base.GetComponentsInChildren<ParticleSystem>();
		this.mTransform = base.transform;
	}

	private void SetColor(Color col)
	{
		for (int i = 0; i < this.partiS.Length; i++)
		{
			ParticleSystem.MainModule main = this.partiS[i].main;
			main.startColor = new ParticleSystem.MinMaxGradient(col);
		}
	}

	private void OnEnable()
	{
		base.Invoke("Clear", 1f);
	}

	private void Clear()
	{
		PoolManager.Clear<HitBossEffect>(this);
	}
}
