/// <summary>
/// Holds one DemoData, created fresh with each new UserData.
/// </summary>
[System.Serializable]
public class UserData
{
	public DemoData _iUser;
	public UserData()
	{
		_iUser = new DemoData();
	}
}
