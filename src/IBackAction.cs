/*
 * A panel that the back key (BackManager) can close.
 */
public interface IBackAction
{
    void OnBackAction();
}
