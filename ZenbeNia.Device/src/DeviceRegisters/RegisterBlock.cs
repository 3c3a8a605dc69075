/*
 * Declares an internal struct that groups eight consecutive 16-bit unsigned fields, Register0
 * through Register7, as one block of register values.
 */
using System;

namespace DeviceRegisters
{
    /// <summary>
    /// RFID查找配置
    /// </summary>
    internal struct RegisterBlock
    {
        /// <summary>
        /// RFID响应的改变时间
        /// </summary>
        public System.UInt16 Register0;
        /// <summary>
        /// Each field here holds an unsigned value from 0 to 65535.
        /// </summary>
        public System.UInt16 Register1;
        public System.UInt16 Register2;
        public System.UInt16 Register3;
        public System.UInt16 Register4;
        public System.UInt16 Register5;
        public System.UInt16 Register6;
        public System.UInt16 Register7;
    }
}
