/*
 * Serializable skin ownership and choice; a new instance owns skin 1 and has it chosen, UnlockSkin
 * ignores ids already owned, and SetSkin accepts any id without checking ownership.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerSkins
{
    /// <summary>
    /// The private fields carry SerializeField so they are saved along with PlayerData.
    /// </summary>
    [SerializeField]
    private List<int> _ownedSkins;
    [SerializeField]
    private int _choosenSkin;

    public int OwnedSkinsCount => _ownedSkins.Count;
    public int ChoosenSkin => _choosenSkin;

    public bool IsOwned(int id)
    {
        return _ownedSkins.Contains(id);
    }

    public bool IsChoosen(int id)
    {
        return id == _choosenSkin;
    }

    public void UnlockSkin(int id)
    {
        if (!IsOwned(id))
        {
            _ownedSkins.Add(id);
        }
    }

    public void SetSkin(int id)
    {
        _choosenSkin = id;
    }

    public PlayerSkins()
    {
        _ownedSkins = new List<int>() { 1 };
        _choosenSkin = 1;
    }
}
