/*
 * Internal client contract: fetch game info and download, report whether info was retrieved, and
 * cache videos.
 */
using UnityEngine;
using Voodoo.Sauce.Internal.CrossPromo;
using Voodoo.Sauce.Internal.CrossPromo.Stat;
using Voodoo.Tea;

namespace Voodoo.Sauce.Internal.CrossPromo.RestClient
{
    internal interface IRestClient
    {
        void GetGameInfoAndDownload();

        bool IsRetrieveInfo();

        void BufferVideosInCache();

    }
}
