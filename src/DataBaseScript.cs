/*
 * Serves weapon stat tables for four weapon slots: each DataGet_W method takes a weapon index and
 * a level, picks that weapon's base values and per-level increments, and returns them packed in a
 * fresh float array. Damage per second is derived in every case as damage divided by the shot or
 * cooldown interval. An index outside the switch returns an array of zeros. The component
 * registers itself as a static instance that survives scene loads.
 */
using UnityEngine;

public class DataBaseScript : MonoBehaviour {
	
	/// <summary>
	/// Set in Start rather than Awake, so it is still null to code that reads it before this
	/// object's first Start; a second copy in a later scene replaces it.
	/// </summary>
	public	static	DataBaseScript	instance;


	void Start () {
		// Passing the component keeps its whole GameObject alive across scene loads.
		MonoBehaviour.DontDestroyOnLoad(this);
		instance = this;
	}
	
	
	/// <summary>
	/// Returns [0] damage per shot, [1] seconds between shots, [2] clip size, [3] hit-chance value,
	/// [4] damage per second, [5] max level. The level is not checked against the max level here.
	/// Example, index 0 at level 2: damage 29, clip 28, and 29 / 0.24 gives about 120.8 per second.
	/// </summary>
	public float[] DataGet_W1 (int charnum, int charlv)
	{
		float _damagepershot = 0.0f;
		float _timebetweenbullets = 0.0f;
		float _clipCount = 0.0f;
		float _hitChance = 0.0f;
		float _bps = 0.0f;
		float _maxCharLevel = 0.0f;
		// charlv is an int, so each stat is built in integer arithmetic and only then stored as a
		// float; the damage-per-second division is done in float because the interval is a float.
		switch (charnum)
		{
		case 0://audience
			_damagepershot = 25 + charlv*2;
			_timebetweenbullets = 0.24f;
			_clipCount = 20 + (charlv * 4);
			_hitChance = 0.0f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 1.0f;
			break;
		case 1://silence
			_damagepershot = 35 + charlv*6;
			_timebetweenbullets = 0.28f;
			_clipCount = 25 + (charlv * 3);
			_hitChance = 0.0f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 3.0f;
			break;
		case 2://explodkids
			_damagepershot = 30 + charlv*6;
			_timebetweenbullets = 1f;
			_clipCount = 8 + (charlv * 2);
			_hitChance = 1f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 4.0f;
			break;
		case 3://discole
			_damagepershot = 35 + charlv*7;
			_timebetweenbullets = 0.15f;
			_clipCount = 40 + (charlv * 2);
			_hitChance = 0.0f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 4.0f;
			break;
		case 4://epi
			// Index 4 at level 1: 280 damage every 0.9 seconds, about 311 per second.
			_damagepershot = 250 + charlv*30;
			_timebetweenbullets = 0.9f;
			_clipCount = 8 + (charlv * 2);
			_hitChance = 3f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 5.0f;
			break;
		case 5://bats
			_damagepershot = 30 + charlv*8;
			_timebetweenbullets = 0.2f;
			_clipCount = 50 + (charlv * 5);
			_hitChance = 0.0f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 5.0f;
			break;
		case 6://sesamestreet
			_damagepershot = 300 + charlv*30;
			_timebetweenbullets = 1.2f;
			_clipCount = 7 + (charlv * 2);
			_hitChance = 2f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 4.0f;
			break;
		case 7://starlight
			_damagepershot = 90 + charlv*9;
			_timebetweenbullets = 1f;
			_clipCount = 8 + (charlv * 2);
			_hitChance = 0.0f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 2.0f;
			break;
		case 8://popay
			_damagepershot = 160 + charlv*14;
			_timebetweenbullets = 1.5f;
			_clipCount = 6 + (charlv * 2);
			_hitChance = 3f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 3.0f;
			break;
		case 9://green
			_damagepershot = 30 + charlv*6;
			_timebetweenbullets = 0.18f;
			_clipCount =  35 + (charlv * 5);
			_hitChance = 0.0f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 3.0f;
			break;
		case 10://Blueghost
			_damagepershot = 30 + charlv*10;
			_timebetweenbullets = 0.15f;
			_clipCount = 60 + (charlv * 5);
			_hitChance = 0.0f;
			_bps = (1 / _timebetweenbullets) * _damagepershot;
			_maxCharLevel = 5.0f;
			break;
		}
		
		// Any unmatched index reaches here with every slot still 0, including the
		// damage-per-second slot.
		float[] getfloat = new float[6];
		getfloat[0] = _damagepershot;
		getfloat[1] = _timebetweenbullets;
		getfloat[2] = _clipCount;
		getfloat[3] = _hitChance;
		getfloat[4] = _bps;
		getfloat[5] = _maxCharLevel;
		return getfloat;
	}
	
	/// <summary>
	/// Same six-slot layout as DataGet_W1, with [1] a cooldown instead of a firing interval.
	/// Example, index 6 at level 5: 195 damage over 0.3 seconds gives 650 per second, clip 14.
	/// </summary>
	public float[] DataGet_W2 (int charnum, int charlv)
	{
		float _damage = 0.0f;
		float _coolTime = 0.0f;
		float _clipCount = 0.0f;
		float _hitChance = 0.0f;
		float _bps = 0.0f;
		float _maxCharLevel = 0.0f;
		
		// Index 0 at level 0: 32 damage on a 0.8 second cooldown, 40 per second.
		switch (charnum) 
		{
			case 0:	//comedy
				_damage = 32 + charlv*6;
				_coolTime = 0.8f;
				_clipCount = 9 + (charlv * 1);
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 1.0f;
				break;
			
			case 1:	//deny
				_damage = 40 + charlv*10;
				_coolTime = 0.7f;
				_clipCount = 14 + (charlv * 1);
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 2.0f;
				break;
				
			case 2:	//crush
				_damage = 90 + charlv*18;
				_coolTime = 1f;
				_clipCount = 6 + (charlv * 1);
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 3.0f;
				break;
			
			case 3:	//ds
				_damage = 40 + charlv*12;
				_coolTime = 0.5f;
				_clipCount = 15 + (charlv * 2);
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 3.0f;
				break;
				
			case 4:	//mole
				_damage = 30 + charlv*6;
				_coolTime = 0.5f;
				_clipCount = 12 + (charlv * 1);
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 2.0f;
				break;
			
			case 5:	//pcky
				_damage = 60 + charlv*18;
				_coolTime = 0.4f;
				_clipCount = 12 + (charlv * 1);
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 4.0f;
				break;
				
			case 6:	//sleep 
				_damage = 120 + charlv*15;
				_coolTime = 0.3f;
				_clipCount =9 + (charlv * 1);
				_hitChance = 1.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 5.0f;
				break;
		}

		float[] getfloat = new float[6];
		getfloat[0] = _damage;
		getfloat[1] = _coolTime;
		getfloat[2] = _clipCount;
		getfloat[3] = _hitChance;
		getfloat[4] = _bps;
		getfloat[5] = _maxCharLevel;
		return getfloat;
	}
	
	/// <summary>
	/// Five slots without a clip size: [0] damage, [1] cooldown, [2] hit-chance value, [3] damage
	/// per second, [4] max level, so W1 or W2 indices past [1] do not carry over. Example, index 3
	/// at level 2: 300 damage every 2 seconds, 150 per second.
	/// </summary>
	public float[] DataGet_W3 (int charnum, int charlv)
	{
		float _damage = 0.0f;
		float _coolTime = 0.0f;
		float _hitChance = 0.0f;
		float _bps = 0.0f;
		float _maxCharLevel = 0.0f;
		
		switch (charnum) 
		{
			case 0:	//bear
				_damage = 30 + charlv*6;
				_coolTime = 1.0f;
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 1.0f;
				break;
				
			case 1:	//cookie
				_damage = 66 + charlv*15;
				_coolTime = 1.5f;
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 2.0f;
				break;
				
			case 2: //duck
				_damage = 100 + charlv*20;
				_coolTime = 1.0f;
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 3.0f;
				break;
				
			case 3: //squirrel
				_damage = 200 + charlv*50;
				_coolTime = 2.0f;
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 4.0f;
				break;	
				
			case 4: //concert
				_damage = 30 + charlv*8;
				_coolTime = 0.75f;
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 2.0f;
				break;	
				
			case 5: //play
				_damage = 50 + charlv*15;
				_coolTime = 0.4f;
				_hitChance = 0.0f;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 5.0f;
				break;
		}
		
		float[] getfloat = new float[5];
		getfloat[0] = _damage;
		getfloat[1] = _coolTime;
		getfloat[2] = _hitChance;
		getfloat[3] = _bps;
		getfloat[4] = _maxCharLevel;
		return getfloat;
	}
	
	/// <summary>
	/// Five slots like DataGet_W3, but [2] is the grenade count a stage starts with, which rises with level.
	/// </summary>
	public float[] DataGet_W4 (int charnum, int charlv)
	{
		// Every grenade uses a one-second cooldown, so slot [3] always equals the damage for a
		// matched index.
		float _damage = 0.0f;
		float _coolTime = 0.0f;
		float _grenadeCount = 0.0f;
		float _bps = 0.0f;
		float _maxCharLevel = 0.0f;
		
		switch (charnum) 
		{
			case 0:	//grenade1
				// e.g. level 3: 230 damage and 8 grenades.
				_damage = 200 + charlv*10;
				_coolTime = 1.0f;
				_grenadeCount = 5+charlv;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 1.0f;
				break;
				
			case 1:	//grenade2
				_damage = 300 + charlv*15;
				_coolTime = 1.0f;
				_grenadeCount = 5+charlv;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 2.0f;
				break;
				
			case 2: //grenade3
				_damage = 340 + charlv*20;
				_coolTime = 1.0f;
				_grenadeCount = 10+charlv;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 3.0f;
				break;
				
			// At level 5: 675 damage and 15 grenades.
			case 3: //grenade4
				_damage = 550 + charlv*25;
				_coolTime = 1.0f;
				_grenadeCount = 10+charlv;
				_bps = (1 / _coolTime) * _damage;
				_maxCharLevel = 5.0f;
				break;
		}
		
		float[] getfloat = new float[5];
		getfloat[0] = _damage;
		getfloat[1] = _coolTime;
		getfloat[2] = _grenadeCount;
		getfloat[3] = _bps;
		getfloat[4] = _maxCharLevel;
		return getfloat;
	}
	
}
