/*
 * State of a skin in the skins shop grid.
 */
public enum SkinGridElementState
{
    Locked,
    LockedSelected,
    Owned,
    InUse
}
