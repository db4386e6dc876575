/*
 * Decides whether the app is activated on this device and runs the activation flow. CheckActive
 * first compares a locally cached, encoded device identifier with the current one. A match reports
 * success at once and then re-validates with the server in the background; a mismatch or an empty
 * cache asks the server directly. ActivateApp listens to a scanner and sends each scanned string,
 * with the device identifier and model details, to the server. On success it stores the encoded
 * identifier, passes the server's "reValue" to the caller and ends the scan.
 */
using System;
using Assets.Tools.Script.Serialized.LocalCache;
using Assets.Tools.Script.Event;
using ObneRex.Server.Core;
using ObneRex.Server.RPC;
using UnityEngine;
using Integrations.Zxing;

namespace Assets.Script.Activation
{
    public class Activation
    {
        /// <summary>
        /// Raised by CheckPirate when the background server check reports a negative state. The
        /// error path produces -1 when the server's code is not positive.
        /// </summary>
        public static readonly SimpleSignal onPirate = new SimpleSignal();

        /// <summary>
        /// Persisted store for the encoded identifier. Whether it holds a cache decides between the
        /// local check and the server check.
        /// </summary>
        private static LcStringFile _activeString = new LcStringFile("Dalledor_user_key");

        public static void CheckActive(Action<bool> result)
        {
            // A callback is required because every path reports its answer through it rather than
            // returning a value.
            if (result == null) throw new Exception("no result callback");
            try
            {
                if (_activeString.HasCache())
                {
                    CheckActiveAtLocal(result);
                }
                else
                {
                    CheckActiveAtServer(result);
                }
            }
            catch (Exception e)
            {
                DebugConsole.Log(new object[] { e });
                // Only exceptions raised while starting the check land here and count as not
                // activated. Failures inside the later asynchronous callbacks are not caught by
                // this block.
                result(false);
            }
        }

        static void CheckActiveAtLocal(Action<bool> result)
        {
            OSPNative.GetIdentifier(delegate (string id) {
                // The stored value is decoded and compared with the current identifier. A cache
                // that does not match this device falls through to the server check.
                string str = EncodeTool.Decode(_activeString.Value);
                if (str == id)
                {
                    // Success is reported before the server re-check, so the caller does not wait.
                    // The re-check may later dispatch onPirate.
                    result(true);
                    CheckPirate();
                }
                else
                {
                    CheckActiveAtServer(result);
                }
            });
            
        }

        static void CheckActiveAtServer(Action<bool> result)
        {
            // Maps the server code to a yes/no answer: 0 means activated, and any positive error
            // or -1 means not.
            CheckActiveAtServer(delegate (int rst) {
                if (rst == 0)
                {
                    result(true);
                }
                else
                {
                    result(false);
                }
            });
        }

        static void CheckActiveAtServer(Action<int> result)
        {
            // On success the encoded identifier is written again, so the next CheckActive can
            // succeed locally. The code is then forwarded, and 0 reads as activated.
            Action<IMMBeeServerResult> onComplete = delegate (IMMBeeServerResult rst) {
                ActiveLocalMark();
                result(rst.ErrorCode);
            };
            Action<IMMBeeServerResult> onError = delegate (IMMBeeServerResult rst) {
                // Positive server codes pass through unchanged. A non-positive code deletes the
                // local cache and reports -1, so the next CheckActive goes straight to the server.
                if (rst.ErrorCode > 0)
                {
                    result(rst.ErrorCode);
                }
                else
                {
                    if (_activeString.HasCache()) _activeString.DeleteCache();
                    result(-1);
                }
            };
    
            OSPNative.GetIdentifier(delegate(string id)
            {
                new RpcValidateDeviceActivate(id).RPCCall(onComplete, onError);
            });
        }
        /// <summary>
        /// Caller's callback for the current ActivateApp. A second ActivateApp overwrites it, and
        /// EndScan clears it.
        /// </summary>
        private static Action<int> _onSucceed;
        public static void CheckPirate()
        {
            CheckActiveAtServer(delegate (int rstState) {
                if (rstState < 0)
                {
                    // Overwrites the stored key before notifying listeners, so the local
                    // comparison no longer matches this device's identifier.
                    _activeString.Value = String.Empty;
                    onPirate.Dispatch();
                }
            });
        }
        /// <summary>
        /// The scan handler stays subscribed until EndScan runs after a successful activation, so
        /// each scan in that window sends its own RPC. The identifier request at the end only logs.
        /// </summary>
        public static void ActivateApp(Action<int> onSucceed)
        {
            _onSucceed = onSucceed;
            DebugConsole.Log("[StartScan]");
            VuforiaScanner.OnScanned += OnScannedHandler;
            VuforiaScanner.StartScan();
            OSPNative.GetIdentifier(delegate(string id)
            {
                 DebugConsole.Log(new object[]{ "test id:",id});
            });
            
        }

        /// <summary>
        /// The scanned text is sent as the activation code, together with the device identifier,
        /// model, name and type.
        /// </summary>
        private static void OnScannedHandler(string arg2)
        {
            OSPNative.GetIdentifier(delegate(string id)
            {
                DebugConsole.Log(new object[]{ "[RpcActivateDevice]"});
                new RpcActivateDevice(arg2, id, SystemInfo.deviceModel, SystemInfo.deviceName, SystemInfo.deviceType.ToString()).RPCCall(OnCompleteHandler,OnErrorHandler );
            });
        }

        /// <summary>
        /// On failure the scan restarts while the subscription and _onSucceed stay in place, so the
        /// user can retry without calling ActivateApp again.
        /// </summary>
        private static void OnErrorHandler(IMMBeeServerResult obj)
        {
            GlobleMessage.Instance.ShowError(obj.ErrorMessage);
            VuforiaScanner.RestartScan();
        }

        /// <summary>
        /// The local mark is written first. If reading "reValue" fails, the exception is logged and
        /// rethrown, so _onSucceed and EndScan are not reached.
        /// </summary>
        private static void OnCompleteHandler(IMMBeeServerResult obj)
        {
            ActiveLocalMark();
            DebugConsole.Log("OnCompleteHandler");
            DebugConsole.Log("obj"+obj);
           
            DebugConsole.Log(new object[]{ obj });
            try {
                DebugConsole.Log(new object[] { obj.GetResult<int>("reValue")});
            }
            catch (Exception e)
            {
                DebugConsole.Log(new object[] { e });
                throw;
            }
           
            DebugConsole.Log(new object[] { _onSucceed });
            // The server's value goes to the caller before EndScan clears the callback and
            // unsubscribes, so later scans do not activate again.
            _onSucceed(obj.GetResult<int>("reValue"));
            DebugConsole.Log("EndScan");
            EndScan();
        }

        private static void EndScan()
        {
            _onSucceed = null;
            VuforiaScanner.OnScanned -= OnScannedHandler;
            VuforiaScanner.EndScane();
        }
        /// <summary>
        /// The identifier arrives through a callback, so the cache is written inside it, possibly
        /// after this method has returned.
        /// </summary>
        static void ActiveLocalMark()
        {
            OSPNative.GetIdentifier(delegate (string id) {
                _activeString.Value = EncodeTool.Encode(id);
            });
           
        }

    }


}
