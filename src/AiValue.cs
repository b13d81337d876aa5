/*
 * Holds one tuning number for each AI difficulty (easy, hard, pro) and returns the one that
 * matches the MatchManager flags. value multiplies the base by a random factor within plus or
 * minus its fluctuation fraction, while valuePrecise returns the base unchanged.
 */
using UnityEngine;

public class AiValue {
	float easy;
	float hard;
	float pro;

	float easyFluctuate;
	float hardFluctuate;
	float proFluctuate;

	public AiValue(float easy, float hard, float pro) {
		this.easy = easy;
		this.hard = hard;
		this.pro = pro;

		this.easyFluctuate = 0;
		this.hardFluctuate = 0;
		this.proFluctuate = 0;
	}
	
	public AiValue(float easy, float hard, float pro, float easyFluctuate, float hardFluctuate, float proFluctuate) {
		this.easy = easy;
		this.hard = hard;
		this.pro = pro;

		this.easyFluctuate = easyFluctuate;
		this.hardFluctuate = hardFluctuate;
		this.proFluctuate = proFluctuate;
	}

	public float value {
		get {
			// When isHardAi is false, easy is used whatever isProAi says; pro is used only when
			// both flags are true. For example, easy 10 with fluctuation 0.2 gives a value from 8
			// to 12.
			if (!MatchManager.isHardAi) {
				return easy * (1 + Random.Range(-easyFluctuate, easyFluctuate));
			} else if (!MatchManager.isProAi) {
				return hard * (1 + Random.Range(-hardFluctuate, hardFluctuate));
			} else {
				return pro * (1 + Random.Range(-proFluctuate, proFluctuate));
			}
		}
	}

	public float valuePrecise {
		get {
			if (!MatchManager.isHardAi) {
				return easy;
			} else if (!MatchManager.isProAi) {
				return hard;
			} else {
				return pro;
			}
		}
	}
}
