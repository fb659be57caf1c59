/*
 * Holds a fixed contract version string as a public constant.
 */
using System;

namespace FennoRo.RPC
{
    public static class ContractVersion
    {
        public const string Version = "ca83a83e8df4ebe5e650f0d8900975a790ada172";
    }
}
