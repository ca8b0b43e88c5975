/// <summary>
/// The ads SDK's callbacks: a watched rewarded video gives 500 gold.
/// </summary>
public class GameInterfaceImp : GameInterface {
	public override void SeeVideoSuccess() {
		DataManager.Instance.Gold += 500;
		if (OnSeeVideoSuccess != null) {
			OnSeeVideoSuccess();
		}
	}
}
