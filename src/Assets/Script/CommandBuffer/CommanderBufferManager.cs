/*
 * Keeps one static list of command buffer names shared by all subclasses. Awake clears it and
 * removes every command buffer from the main camera. Start then calls the overridable CommandImp
 * on the main camera, or repeats that cleanup when the object is inactive or disabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//重构后的commonBufferManager，在其中提供了一个判断commanderBuffer是否存在的方法，和一个基础的抽象类型，使用继承之后的部分更为简洁易控而已，实现模块的可插拔。游戏中可以将此挂在任何一个全局对象之上，调用某个effectManager来实现。

namespace Assets.Script.CommandBuffer
{
    public class CommanderBufferManager : MonoBehaviour
    {
        public static List<string> CommandBuffers = new List<string>();

        public void Awake()
        {
          Cleanup();
        }

        private void Cleanup()
        {
            CommandBuffers.Clear();
            Camera.main.RemoveAllCommandBuffers();
        }

        /// <summary>
        /// Returns true when the name is not yet registered, meaning the caller may build and add
        /// that buffer.
        /// </summary>
        public bool CheckComandBuffer(string CBName)
        {
            if (CommandBuffers.Contains(CBName))
            {
                return false;
            }
            else
            {
               return true;
              
            }
        }

        public virtual void CommandImp(Camera cam)
        {
        }

        void Start()
        {
            bool isEffectRunning = gameObject.activeInHierarchy && enabled;

            if (!isEffectRunning)
            {
                Cleanup();
                return;
            }

            CommandImp(Camera.main);
            
        }

      
    }
}
