/// <summary>
/// Manager d'animations & de tweens.
/// Utilise la classe de base Singleton.
/// </summary>
public class TweeningManagerBase : ZALVIRA.SingletonPersist<TweeningManagerBase> {

}
