/*
 * Keeps an energy-bar effect filled in proportion to the main barrier's remaining durability,
 * measured against the durability it had at Start.
 */
using UnityEngine;

public class MainBarrierEnergyBar : MonoBehaviour {

	private float initialDurability;
	private _2dxFX_EnergyBar energyBar;

	private void Start()
	{
		// Start caches the starting value, so later damage shows as a fraction of it. For example,
		// 100 initially and 25 now gives a progress of 0.25.
		initialDurability = MainBarrier.Instance.durability;
		energyBar = GetComponent<_2dxFX_EnergyBar>();
	}

	private void Update()
	{
		// Recomputed every frame, so repairs and damage show up without any event wiring.
		energyBar.BarProgress = MainBarrier.Instance.durability / initialDurability;
	}
}
