// Stand-in for the Rooster library's Facebook manager: no network, no sign-in.
using UnityEngine;

namespace Rooster
{
    public class RoosterFacebookManager : SingletonGame<RoosterFacebookManager>
    {
        /// <summary>Host: how often the invite dialog was asked for.</summary>
        public int invites;

        /// <summary>Stands in for the Facebook invite dialog: logs that it was asked for.</summary>
        public void InviteFB()
        {
            invites++;
            Debug.Log("Facebook invite asked for");
        }
    }
}
