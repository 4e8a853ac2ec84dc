/*
 * Bullet hits on units. The bullet views raise UnitBeAttacked, UnitBeRepel, UnitSubAttackSpeed and
 * UnitStopMove, which CtrUnitBeAttacked takes, and UnitAttack/UnitAttackUnit, which CtrUnitAttack
 * takes; no bullet event is left for this controller.
 */
using Core.MVC;

public class CtrBulletHitUnit : Controller
{
}
