/*
 * Clickable avatar entry. Load dresses its AvatarLoader and name plate from a PlayerInfo, and
 * OnClick raises onSelect with itself unless isLocked is set. teammateAvatar links lineup partners
 * so a roster can exclude both.
 */
using UnityEngine;

[System.Serializable]
public class NamePlate
{
    public UnityEngine.UI.Text infoText;

    public void UpdateText(BasketPlayer player)
    {
        infoText.text = player.firstName + " " + player.lastName + " (" + player.positionCode + ")";
    }
}

[System.Serializable]
public class SelectableAvatar : MonoBehaviour
{
    public NamePlate namePlate;
    public SelectableAvatarEvent onSelect;
    public GameObject border;

    public AvatarLoader avatarLoader;

    public SelectableAvatar teammateAvatar;
    public bool isLocked;

    public GameObject unlockButton;

    PlayerInfo playerInfo;

    public void Initialize()
    {
        isLocked = false;
        unlockButton.gameObject.SetActive(false);

    }

    public void Load(PlayerInfo _playerInfo)
    {
        // A null player leaves the avatar, name plate, unlock button and stored info as they were.
        if (_playerInfo.player == null) return;

        playerInfo = _playerInfo;
        avatarLoader.Load(_playerInfo);
        namePlate.UpdateText(_playerInfo.player);

        unlockButton.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        if (isLocked) return;

        if (onSelect != null)
            onSelect.Invoke(this);
    }

    public void OnUnlockClick()
    {
    }


    public void Unlock()
    {
    }
}
