/// <summary>
/// A screen or overlay that Game initialises once, then shows and hides.
/// </summary>
public interface IUIManager
{
    void Init();

    void Show();

    void Hide();
}
