/*
 * Declares the delegate that reports progress for an id and then calls a callback with a bool
 * result.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native.PInvoke;
using C = GooglePlayGames.Native.Cwrapper.Types;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
