namespace CydeRio.UI.CoreV5
{
	// The panel a content page's comments belong to (IThreadableChild.SetThreadableParent).
	public class ThreadableListPanel : BaseActivity
	{
	}
}
