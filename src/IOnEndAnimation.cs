/*
 * Receives the end of its object's animation (the animator's OnEndAnimation message).
 */
public interface IOnEndAnimation
{
    void OnEndAnimation();
}
