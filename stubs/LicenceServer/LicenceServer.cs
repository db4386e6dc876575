// Stand-in for the ObneRex licence server's client: not the server; there is none here, so every call is refused.
using System;
using System.Collections.Generic;
using ObneRex.Server.Core;

namespace ObneRex.Server.Core
{
    public interface IMMBeeServerResult
    {
        int ErrorCode { get; }
        string ErrorMessage { get; }
        T GetResult<T>(string name);
    }
}

namespace ObneRex.Server.RPC
{
    public abstract class RpcRefused
    {
        class Refusal : IMMBeeServerResult
        {
            public int ErrorCode { get; set; }
            public string ErrorMessage { get; set; }

            public T GetResult<T>(string name)
            {
                throw new KeyNotFoundException("a refusal carries no result " + name);
            }
        }

        readonly int code;
        readonly string message;

        protected RpcRefused(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public void RPCCall(Action<IMMBeeServerResult> onComplete, Action<IMMBeeServerResult> onError)
        {
            Refusal refusal = new Refusal();
            refusal.ErrorCode = code;
            refusal.ErrorMessage = message;
            onError(refusal);
        }
    }

    public class RpcValidateDeviceActivate : RpcRefused
    {
        public RpcValidateDeviceActivate(string deviceId)
            : base(1, "The licence server refuses: device " + deviceId + " is not activated.")
        {
        }
    }

    public class RpcActivateDevice : RpcRefused
    {
        public RpcActivateDevice(string code, string deviceId, string model, string name, string type)
            : base(2, "The licence server refuses the activation code.")
        {
        }
    }
}
