/*
 * Reports device memory and name as fixed values: usage is 0; available, unused and total memory
 * are each 999*1024*1024 bytes (1,047,527,424); and the name is ANDROID.
 */
using System;
using UnityEngine;

namespace Solleren.NativeCodes
{
    public class SystemBinding
    {
	private static IntPtr AndroidSystemBindingClass;
	private static int mid_AndroidSystemBindingClass;
	private static int mid_GetMemoryUsage;
	private static int mid_GetAvailMemory;

        static SystemBinding()
        {
        }

        public static uint GetMemoryUsage()
        {
            return 0;
        }

        public static uint GetAvailMemory()
	{
            return 999 * 1024 * 1024;
	}
        public static uint GetUnusedMemory()
	{
            return 999 * 1024 * 1024;
	}
        public static uint GetMemorySize()
	{
            return 999 * 1024 * 1024;
        }

        public static string GetDeviceName()
        {
            return "ANDROID";
        }
    }
}
