/*
 * Delegates for a byte transform chosen by an encrypt flag, and for received invitations with an
 * auto-accept flag.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
