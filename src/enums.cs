/*
 * Declares shared enumerations for ship choice, weapon colour, each stage's enemy types and the
 * interface language.
 */
using UnityEngine;

public enum PlayerShips{
	Battleray,
	Bluebird,
	Lasermark		
}

public enum EnumWeaponType
{
	Green,
	Blue,
	Red
};

public enum MyEnemies
{
	DarkNeedle,
	CrossShip,
	BomberShip,
    DualCannon,
    ShockChain,
    MetalStar,
    MeteorField,
	Boss
};

public enum MyEnemies2
{
	DoubleMissile,
	QuadShooter,
	StarMine,		
	Barrier,
	Quest2,
	Boss2ShadowBomber,		
};

public enum MyEnemies3
{
	WingShooter,
	LaserFighter,
	VLaser,
    GyroShooter,      
	Barrier,		
	Boss3LaserDisc,
};

public enum MyEnemies4
{
	Barrier,		
	Boss4DefenseWall,
    Tunnel,
};

public enum MyEnemies5
{
	BattleshipVGreen,
	BattleshipVBlue,
	BattleshipVRed,
	BattleshipHGreen,
	BattleshipHBlue,
	BattleshipHRed,
	Barrier,
	Boss5ShadowHunter
};

public enum MyEnemies6
{
	Barrier,
	Boss6AsteroidDrill,
	AsteroidDrill,
	RockRad,
	RockHard
};

public enum MyEnemies7
{
	Barrier,
	Boss7MineLauncher,
	Ramp,
	DualCannon7,
	Transport,
	Mine
};

public enum MyEnemies8
{
	Barrier,
	Boss8TriStar,
	ShotDisc,
	ShotTank,
	LaserCutter,
	SideLaser,
	HeavyTank,		
	BomberTank
};

/// <summary>
/// Members take integer values in declaration order starting from 0, as the trailing comments show,
/// so reordering members changes the number each name maps to.
/// </summary>
public enum MyEnemies9
{
	Barrier,		//0
	Boss9MetalClaw,		//1
	Boss8TriStar,		//2
	Boss7MineLauncher,	//3
	Boss6AsteroidDrill,	//4
	Boss5ShadowHunter,	//5
	Boss4DefenseWall,	//6
	Boss3LaserDisc,		//7
	Boss2ShadowBomber,	//8
	Boss1ShadowCruiser	//9
};

/// <summary>
/// The tutorial scripts test only for portugueseBRAZIL, and any other value gets English text.
/// </summary>
public enum EnumLanguage{
	englishUSA,
	portugueseBRAZIL
}
