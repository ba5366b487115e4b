/// <summary>
/// The pooled prefabs under "Prefabs/Pooled/". PoolSystem maps each to its prefab path.
/// </summary>
public enum Resource {
	Car, Coin, CoinExplosion, Bullet, EnemyBullet, Rocket, MuzzleFlash, Crosshair,
	RockBreaking, RockObstacle, RockFormation, SandPlant
}
