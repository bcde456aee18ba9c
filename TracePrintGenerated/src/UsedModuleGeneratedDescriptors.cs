namespace TracePrintGenerated
{
    /// <summary>Generated list of existing modules. Do not edit! Will be overwritten by the NetSpeaker Toolchain.</summary>
    public struct UsedModuleGeneratedDescriptors
    {
        /// <summary>Referenced modules array used to build project</summary>
        public static System.ValueType[] Modules =
        {
            new UsedModuleGeneratedDescriptor { Name = "App" },                                // Application

            new UsedModuleGeneratedDescriptor { Name = "IndepRTLib" },                         // Independent Run-Time Library

            new UsedModuleGeneratedDescriptor { Name = "CodeSourceryGccRTLib" },               // CodeSourceryGcc Run-Time Library
            new UsedModuleGeneratedDescriptor { Name = "Cygwin_x86_64_unknown_linux_gnu_gcc_431RTlib" }, // Cygwin_x86_64_unknown_linux_gnu_gcc_431 Run-Time Library
            new UsedModuleGeneratedDescriptor { Name = "Cygwin_i686_nptl_linux_gnu_gcc_431RTLib" }, // Cygwin_i686_nptl_linux_gnu_gcc_431 Run-Time Library
            new UsedModuleGeneratedDescriptor { Name = "Linaro_arm_linux_gnueabihf_gcc_494RtLib" }, // Linaro_arm_linux_gnueabihf_gcc_494 Run-Time Library
            new UsedModuleGeneratedDescriptor { Name = "Codescape_mips_mti_linux_gnu_gcc_492RtLib" }, // Codescape_mips_mti_linux_gnu_gcc_492 Run-Time Library

            new UsedModuleGeneratedDescriptor { Name = "MsvcRTLib" },                          // Msvc Run-Time Library

            new UsedModuleGeneratedDescriptor { Name = "KerCooperativeCore" },                 // Kernel Cooperative Core
            new UsedModuleGeneratedDescriptor { Name = "KerIndepCore" },                       // Kernel Core Framework
            new UsedModuleGeneratedDescriptor { Name = "KerIndepNoCore" },                     // Kernel Standalone Framework
            new UsedModuleGeneratedDescriptor { Name = "KerContainers" },                      // Kernel Container Types
            new UsedModuleGeneratedDescriptor { Name = "KerVersions" },                        // Kernel Common Versions
            new UsedModuleGeneratedDescriptor { Name = "KerHeap" },                            // Kernel Heap Memory Allocator
            new UsedModuleGeneratedDescriptor { Name = "KerDefines" },                         // Kernel Defines
            new UsedModuleGeneratedDescriptor { Name = "KerLib" },                             // Kernel Library
            new UsedModuleGeneratedDescriptor { Name = "KerSec" },                             // Kernel Security
            new UsedModuleGeneratedDescriptor { Name = "KerCoreLib" },                         // Kernel Core Base Library
            new UsedModuleGeneratedDescriptor { Name = "KerMsgBCore" },                        // Kernel Message Base Core
            new UsedModuleGeneratedDescriptor { Name = "KerMsgBCoreCdri3" },                   // Kernel Message Base Control Core R3
            new UsedModuleGeneratedDescriptor { Name = "KerOptCoreTimePll" },                  // Kernel Option Time Reference Abstraction with PLL
            new UsedModuleGeneratedDescriptor { Name = "KerDb" },                              // Kernel Database

            new UsedModuleGeneratedDescriptor { Name = "ApiCdriX" },                           // API Hardware External Acess Interface Common Definitions
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3" },                           // API Hardware External Acess Interface
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3Net" },                        // API Hardware External Acess Interface Network
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3Fs" },                         // API Hardware External Acess Interface File System
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3Hw" },                         // API Hardware External Acess Interface Base Hardware
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3Media" },                      // API Hardware External Acess Interface Media
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3MsgB" },                       // API Hardware External Acess Interface Message Base
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3Pbx" },                        // API Hardware External Acess Interface Pbx
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3Pvd" },                        // API Hardware External Acess Interface Provider Common
            new UsedModuleGeneratedDescriptor { Name = "ApiCdri3Usr" },                        // API Hardware External Acess Interface User
            new UsedModuleGeneratedDescriptor { Name = "ModCdri3Rm" },                         // API Control Interface Rights Management

            new UsedModuleGeneratedDescriptor { Name = "ApiMsgBRc" },                          // API Message Base Reception
            new UsedModuleGeneratedDescriptor { Name = "ApiMsgBLinDrv" },                      // API Message Base Linear Driver
            new UsedModuleGeneratedDescriptor { Name = "ModMsgBDb" },                          // Module Database
            new UsedModuleGeneratedDescriptor { Name = "ApiMsgBCtrl" },                        // API Message Base Control
            new UsedModuleGeneratedDescriptor { Name = "ModMsgBCtrl" },                        // Module Message Base Control
            new UsedModuleGeneratedDescriptor { Name = "ModMsgBCtrlMng" },                     // Module Message Base Control Management
            new UsedModuleGeneratedDescriptor { Name = "ApiMsgBCdri3Pvd" },                    // Module Message Base CDRI3 Provider

            new UsedModuleGeneratedDescriptor { Name = "ApiNet" },                             // API Network
            new UsedModuleGeneratedDescriptor { Name = "ApiNetSvc" },                          // API Network Services
            new UsedModuleGeneratedDescriptor { Name = "ApiRtsp" },                            // API Rtsp Interface

            new UsedModuleGeneratedDescriptor { Name = "ApiSnmp" },                            // API SNMP
            new UsedModuleGeneratedDescriptor { Name = "ApiSnmpMib2" },                        // API SNMP Mib2
            new UsedModuleGeneratedDescriptor { Name = "ApiSnmpTel2n" },                       // API SNMP Tel2n
            new UsedModuleGeneratedDescriptor { Name = "ApiTcpAlloc" },                        // API TCP Port Allocation
            new UsedModuleGeneratedDescriptor { Name = "ApiTftp" },                            // API TFTP Server
            new UsedModuleGeneratedDescriptor { Name = "ModTelnet" },                          // Telnet Client Module
            new UsedModuleGeneratedDescriptor { Name = "ModTftp" },                            // TFTP Client Module
            new UsedModuleGeneratedDescriptor { Name = "ModNetLwip" },                         // Module LwIP Network Interface

            new UsedModuleGeneratedDescriptor { Name = "ApiFs" },                              // API File System
            new UsedModuleGeneratedDescriptor { Name = "ApiFsMedium" },                        // API File System Medium
            new UsedModuleGeneratedDescriptor { Name = "ApiFsNvMemory" },                      // API File System Non Volatile Storage
            new UsedModuleGeneratedDescriptor { Name = "ApiFsFat" },                           // API File System FAT
            new UsedModuleGeneratedDescriptor { Name = "ModFs" },                              // Module File System

            new UsedModuleGeneratedDescriptor { Name = "ApiMedia" },                           // API Media
            new UsedModuleGeneratedDescriptor { Name = "ApiMediaPvd" },                        // API Media Provider
            new UsedModuleGeneratedDescriptor { Name = "ApiMediaAvLibPvd" },                   // API Media Provider AV Library
            new UsedModuleGeneratedDescriptor { Name = "ApiMediaIppPvd" },                     // API Media Provider IPP
            new UsedModuleGeneratedDescriptor { Name = "ApiMediaCodecPvdG711" },               // API Media Codec Provider G711
            new UsedModuleGeneratedDescriptor { Name = "ModCodecArmCortexM3Mp3" },             // Module Codec Provider AV Library

            new UsedModuleGeneratedDescriptor { Name = "ApiWebUser" },                         // API Data for Web Server
            new UsedModuleGeneratedDescriptor { Name = "ApiWebSrv" },                          // API Web Server

            new UsedModuleGeneratedDescriptor { Name = "ApiColl" },                            // API Call Signaling Link Control
            new UsedModuleGeneratedDescriptor { Name = "ApiCollNm" },                          // API Call Signaling Link Control New Modules
            new UsedModuleGeneratedDescriptor { Name = "ApiCollPbx" },                         // API Call Signaling Link Control PBX Modules
            new UsedModuleGeneratedDescriptor { Name = "ModColl" },                            // Module Call Signaling Link Control

            new UsedModuleGeneratedDescriptor { Name = "ApiCti" },                             // API Computer Telephony Integration

            new UsedModuleGeneratedDescriptor { Name = "ApiHw" },                              // API Hardware
            new UsedModuleGeneratedDescriptor { Name = "ApiHwCore" },                          // API Hardware Core
            new UsedModuleGeneratedDescriptor { Name = "ApiHwMaxAudio" },                      // API Hardware MAX Audio
            new UsedModuleGeneratedDescriptor { Name = "ApiHwMax9850" },                       // API Hardware Max Audio 9850
            new UsedModuleGeneratedDescriptor { Name = "ApiHwMax98089" },                      // API Hardware Max Audio 98089
            new UsedModuleGeneratedDescriptor { Name = "ApiHwArmCortexM3" },                   // API Hardware Arm Cortex M3
            new UsedModuleGeneratedDescriptor { Name = "ApiHwArmCortexM3Crt0" },               // API Hardware Arm Cortex M3 C Run-Time Startup
            new UsedModuleGeneratedDescriptor { Name = "ApiHwStellarisLM3S" },                 // API Hardware Stellaris LM3S
            new UsedModuleGeneratedDescriptor { Name = "ApiHwStellarisLM3SBoot" },             // API Hardware Stellaris LM3S Boot
            new UsedModuleGeneratedDescriptor { Name = "ApiHwStellarisLM3SCrt0" },             // API Hardware Stellaris LM3S C Run-Time Startup
            new UsedModuleGeneratedDescriptor { Name = "ApiHwStellarisLM3SBootCrt0" },         // API Hardware Stellaris LM3S Boot C Run-Time Startup
            new UsedModuleGeneratedDescriptor { Name = "ApiHwStellarisLM3SMainCrt0" },         // API Hardware Stellaris LM3S Main C Run-Time Startup
            new UsedModuleGeneratedDescriptor { Name = "ApiHwNxpPca9955" },                    // API Hardware Nxp Pca9955
            new UsedModuleGeneratedDescriptor { Name = "ApiHwNxpPca9505" },                    // API Hardware Nxp Pca9505
            new UsedModuleGeneratedDescriptor { Name = "ApiHwNxpPcaIO" },                      // API Hardware Nxp Pca IO
            new UsedModuleGeneratedDescriptor { Name = "ApiHwNxpPca9632" },                    // API Hardware Nxp Pca9632
            new UsedModuleGeneratedDescriptor { Name = "ApiHwLeds" },                          // API Hardware Leds
            new UsedModuleGeneratedDescriptor { Name = "ApiHwKeys" },                          // API Hardware Keys
            new UsedModuleGeneratedDescriptor { Name = "ApiHwNvMemory" },                      // API Hardware NV Memory
            new UsedModuleGeneratedDescriptor { Name = "ApiHwSdCard" },                        // API Hardware SD Card
            new UsedModuleGeneratedDescriptor { Name = "ApiHwMacronixNvMemory" },              // API Hardware External Flash Macronix

            new UsedModuleGeneratedDescriptor { Name = "ApiCodingText" },                      // API Coding Text
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingCrc" },                       // API Coding CRC
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingEcc" },                       // API Coding ECC
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingCrypt" },                     // API Coding Cryptography Services
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingHash" },                      // API Coding Hash Services
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingAsn1" },                      // API Coding Asn1
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingPki" },                       // API Coding Pki
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingWave" },                      // API Coding Wave File
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingWaveFile" },                  // API Coding Wave File
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingXml" },                       // API Coding Xml
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingVals" },                      // API Coding Values
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingSdp" },                       // API Coding SDP
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingCoff" },                      // API Coding Coff
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingHttp" },                      // API Coding HTTP
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingMime" },                      // API Coding MIME
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingPlayList" },                  // API Coding Play List
            new UsedModuleGeneratedDescriptor { Name = "ApiCodingJson" },                      // API Coding Json

            new UsedModuleGeneratedDescriptor { Name = "ModSched" },                           // Module Core Scheduling
            new UsedModuleGeneratedDescriptor { Name = "ApiSched" },                           // API Scheduling

            new UsedModuleGeneratedDescriptor { Name = "ApiDbItf" },                           // API Database Interface
            new UsedModuleGeneratedDescriptor { Name = "ApiDb" },                              // API Database
            new UsedModuleGeneratedDescriptor { Name = "ApiDbVolatile" },                      // API Database Volatile
            new UsedModuleGeneratedDescriptor { Name = "ModDb" },                              // Module Database
            new UsedModuleGeneratedDescriptor { Name = "ModDbStorage" },                       // Module Database Storage
            new UsedModuleGeneratedDescriptor { Name = "ModDbBackup" },                        // Module Database Backup
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesAoc" },                       // Api Tables AOC
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesAsl" },                       // Api Tables Audio Streaming Link
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesAssist" },                    // Api Tables Assistance
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesAvl" },                       // Api Tables Audio Video Link
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesBio" },                       // Api Tables Bio
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesColl" },                      // Api Tables Call Signaling Link Control
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesCornet" },                    // Api Tables Cornet-NQ
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesCc" },                        // Api Tables Call Control
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesCp" },                        // Api Tables Call Place Services
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesCti" },                       // Api Tables Computer Telephony Integration
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesData" },                      // Api Tables Data
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesDb" },                        // Api Tables Database
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesDss1" },                      // Api Tables Dss1
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesFs" },                        // Api Tables File System
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesGsm" },                       // Api Tables Generic Stream
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesKer" },                       // Api Tables Kernel interfaces
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesLang" },                      // Api Tables Language
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesLic" },                       // Api Tables License
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesMs" },                        // Api Tables Media Streaming
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesMsgB" },                      // Api Tables Message Base
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesNet" },                       // Api Tables Network interfaces
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesMedia" },                     // Api Tables Media interfaces
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesPs" },                        // Api Tables Port State Machine
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesPsDl" },                      // Api Tables Data Link Port State Machine
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesRes" },                       // Api Tables Resources
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesSched" },                     // Api Tables Scheduling
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesSec" },                       // Api Tables Security
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesSip" },                       // Api Tables Session Initiation Protocol
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesSmtp" },                      // Api Tables Smtp Client Interface
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesSs" },                        // Api Tables Switching Services
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesSp" },                        // Api Tables Switching Path
            new UsedModuleGeneratedDescriptor { Name = "ApiTablesSw" },                        // Api Tables Switching

            new UsedModuleGeneratedDescriptor { Name = "ApiSw" },                              // API Switching
            new UsedModuleGeneratedDescriptor { Name = "ApiCp" },                              // API Call Place
            new UsedModuleGeneratedDescriptor { Name = "ApiSs" },                              // API Switching Services
            new UsedModuleGeneratedDescriptor { Name = "ApiSp" },                              // API Switching Path
            new UsedModuleGeneratedDescriptor { Name = "ApiCc" },                              // API Call Control
            new UsedModuleGeneratedDescriptor { Name = "ModCc" },                              // Module Call Control

            new UsedModuleGeneratedDescriptor { Name = "ApiMs" },                              // Api Media Streaming
            new UsedModuleGeneratedDescriptor { Name = "ModMs" },                              // Module Media Streaming

            new UsedModuleGeneratedDescriptor { Name = "ApiAoc" },                             // API Advice of Charge
            new UsedModuleGeneratedDescriptor { Name = "ModAoc" },                             // Module Advice of Charge

            new UsedModuleGeneratedDescriptor { Name = "ApiPb" },                              // API Private Branch Exchange
            new UsedModuleGeneratedDescriptor { Name = "ModPb" },                              // Module Private Branch Exchange

            new UsedModuleGeneratedDescriptor { Name = "ApiAssist" },                          // API Assistance
            new UsedModuleGeneratedDescriptor { Name = "ModSs" },                              // Module Switching Services

            new UsedModuleGeneratedDescriptor { Name = "ApiPsCommon" },                        // API Port State Machine Common
            new UsedModuleGeneratedDescriptor { Name = "ApiAlCommon" },                        // API Audio Link Common
            new UsedModuleGeneratedDescriptor { Name = "ApiPsPort" },                          // API Port State Machine

            new UsedModuleGeneratedDescriptor { Name = "ApiGsm" },                             // API Gsm Stream
            new UsedModuleGeneratedDescriptor { Name = "ApiSip" },                             // API Session Initiation Protocol

            new UsedModuleGeneratedDescriptor { Name = "ApiAvl" },                             // API Audio Video Link
            new UsedModuleGeneratedDescriptor { Name = "ModAvl" },                             // Module Audio Video Link

            new UsedModuleGeneratedDescriptor { Name = "ApiAsl" },                             // API Audio Streaming Link
            new UsedModuleGeneratedDescriptor { Name = "ModAsl" },                             // Module Audio Streaming Link

            new UsedModuleGeneratedDescriptor { Name = "ApiBio" },                             // API Bio

            new UsedModuleGeneratedDescriptor { Name = "ApiSmtp" },                            // API Smtp Client Interface
            new UsedModuleGeneratedDescriptor { Name = "ApiSmtpc" },                           // Api Smtp Client

            new UsedModuleGeneratedDescriptor { Name = "ModRawDl" },                           // Module Raw Data Link

            new UsedModuleGeneratedDescriptor { Name = "ModGsm" },                             // Module Gsm Stream
            new UsedModuleGeneratedDescriptor { Name = "ModSip" },                             // Module Session Initiation Protocol

            new UsedModuleGeneratedDescriptor { Name = "ModSmtpc" },                           // Module Smtp Client

            new UsedModuleGeneratedDescriptor { Name = "ApiPsDlPort" },                        // API Port State Machine Data Link

            new UsedModuleGeneratedDescriptor { Name = "ApiDss1IE" },                          // API DSS1 Information Elements
            new UsedModuleGeneratedDescriptor { Name = "ModDss1IEL3" },                        // Module DSS1 Information Elements Layer 3

            new UsedModuleGeneratedDescriptor { Name = "ApiLang" },                            // API Language Text Mapping

            new UsedModuleGeneratedDescriptor { Name = "ApiIdentify" },                        // API Identification

            new UsedModuleGeneratedDescriptor { Name = "ApiSid" },                             // API Security Identification

            new UsedModuleGeneratedDescriptor { Name = "ApiSec" },                             // API Security
            new UsedModuleGeneratedDescriptor { Name = "ApiSecSp" },                           // API Security SP
            new UsedModuleGeneratedDescriptor { Name = "ApiSecUser" },                         // API Security User

            new UsedModuleGeneratedDescriptor { Name = "ModSec" },                             // Module Security

            new UsedModuleGeneratedDescriptor { Name = "ApiWrapper" },                         // API CDRI Wrapper
            new UsedModuleGeneratedDescriptor { Name = "ModWrapper" },                         // Module CDRI Wrapper
            new UsedModuleGeneratedDescriptor { Name = "ModWrapperCdri2" },                    // Module CDRI 2
            new UsedModuleGeneratedDescriptor { Name = "ModWrapperCdri3" },                    // Module CDRI 3

            new UsedModuleGeneratedDescriptor { Name = "ApiNnBXml" },                          // API XML NN BOARD
            new UsedModuleGeneratedDescriptor { Name = "ApiNnB" },                             // API NN BOARD
            new UsedModuleGeneratedDescriptor { Name = "ModNnBXml" },                          // Module XML NN BOARD
            new UsedModuleGeneratedDescriptor { Name = "ModNnBNet" },                          // Module NET NN BOARD
            new UsedModuleGeneratedDescriptor { Name = "ModNnBAoc" },                          // Module Aoc NN BOARD
            new UsedModuleGeneratedDescriptor { Name = "ModNnBHttp" },                         // Module HTTP NN BOARD

            new UsedModuleGeneratedDescriptor { Name = "KerWinAppLib" },                       // Kernel Windows Library
            new UsedModuleGeneratedDescriptor { Name = "KerWinAppCore" },                      // Kernel Windows Core
            new UsedModuleGeneratedDescriptor { Name = "KerWinAppCrt0" },                      // Kernel Windows Startup
            new UsedModuleGeneratedDescriptor { Name = "KerWinSvcCrt0" },                      // Kernel Windows Startup
            new UsedModuleGeneratedDescriptor { Name = "KerWinAppOptCoreTime" },               // Kernel Windows Option Time
            new UsedModuleGeneratedDescriptor { Name = "KerWinAppOptCoreTimePll" },            // Kernel Windows Option Time Abstraction With Pll
            new UsedModuleGeneratedDescriptor { Name = "KerWinAppOptCoreLog" },                // Kernel Windows Option Log
            new UsedModuleGeneratedDescriptor { Name = "KerWinAppOptCoreLogEvent" },           // Kernel Windows Option Log

            new UsedModuleGeneratedDescriptor { Name = "ModNetWin" },                          // Module Windows Network Interface
            new UsedModuleGeneratedDescriptor { Name = "ModNetWinSock" },                      // Module Windows Sock Network Interface
            new UsedModuleGeneratedDescriptor { Name = "ModNetWinOpenSsl" },                   // Module Windows Open SSL Network Interface

            new UsedModuleGeneratedDescriptor { Name = "ApiWinFs" },                           // API Windows File System
            new UsedModuleGeneratedDescriptor { Name = "ApiFsWinImage" },                      // API Windows File System Image Medium
            new UsedModuleGeneratedDescriptor { Name = "ApiMediaWinPvd" },                     // API Windows Media Provider
            new UsedModuleGeneratedDescriptor { Name = "ModMediaWinMng" },                     // Module Media Manager
            new UsedModuleGeneratedDescriptor { Name = "ApiDirectXSoundWin" },                 // API DirectX Sound for windows
            new UsedModuleGeneratedDescriptor { Name = "ApiWinSec" },                          // API Windows Security
            new UsedModuleGeneratedDescriptor { Name = "ApiWinIdentify" },                     // API Windows Identification
            new UsedModuleGeneratedDescriptor { Name = "ApiNnBWinApp" },                       // API NN Board Windows Application
            new UsedModuleGeneratedDescriptor { Name = "ApiHwWinSimNvMemory" },                // API Hardware Windows Simulated NV Memory

            new UsedModuleGeneratedDescriptor { Name = "KerLinAppLib" },                       // Kernel Linux Library
            new UsedModuleGeneratedDescriptor { Name = "KerLinAppCore" },                      // Kernel Linux Core
            new UsedModuleGeneratedDescriptor { Name = "KerLinAppNoCore" },                    // Kernel Linux Standalone
            new UsedModuleGeneratedDescriptor { Name = "KerLinAppCrt0" },                      // Kernel Linux Startup
            new UsedModuleGeneratedDescriptor { Name = "KerLinAppOptCoreTime" },               // Kernel Linux Option Time
            new UsedModuleGeneratedDescriptor { Name = "KerLinAppOptCoreTimePll" },            // Kernel Linux Option Time Abstraction With Pll
            new UsedModuleGeneratedDescriptor { Name = "KerLinAppOptCoreTickLib" },            // Kernel Linux Option Tick Lib

            new UsedModuleGeneratedDescriptor { Name = "ModNetLin" },                          // Module Linux Network Interface
            new UsedModuleGeneratedDescriptor { Name = "ModNetLinSock" },                      // Module Linux Sock Network Interface
            new UsedModuleGeneratedDescriptor { Name = "ModNetLinOpenSsl" },                   // Module Linux Open SSL Network Interface
            new UsedModuleGeneratedDescriptor { Name = "ApiLinFs" },                           // API Linux File System
            new UsedModuleGeneratedDescriptor { Name = "ModLinFs" },                           // Module Linux File System
            new UsedModuleGeneratedDescriptor { Name = "ApiMediaLinPvd" },                     // API Linux Media Provider
            new UsedModuleGeneratedDescriptor { Name = "ModMediaLinMng" },                     // Module Media Manager
            new UsedModuleGeneratedDescriptor { Name = "ApiLinSec" },                          // API Linux Security
            new UsedModuleGeneratedDescriptor { Name = "ApiLinIdentify" },                     // API Linux Identification
            new UsedModuleGeneratedDescriptor { Name = "ApiImx6UlUboot" },                     // API imx 6UL specific uboot functionnalities

            new UsedModuleGeneratedDescriptor { Name = "KerStellarisCore" },                   // Kernel Stellaris Core
            new UsedModuleGeneratedDescriptor { Name = "KerStellarisNoCore" },                 // Kernel Stellaris No Core
            new UsedModuleGeneratedDescriptor { Name = "KerStellarisOptCoreTime" },            // Kernel Stellaris Option Time
            new UsedModuleGeneratedDescriptor { Name = "KerStellarisOptCoreTimePll" },         // Kernel Stellaris Option Time Abstraction With Pll

            new UsedModuleGeneratedDescriptor { Name = "LibLwip_1" },                          // External Lib Lwip 1
            new UsedModuleGeneratedDescriptor { Name = "zlib125" },                            // External Lib zlib125
            new UsedModuleGeneratedDescriptor { Name = "ModMongoose" },                        // External Mongoose Module

            new UsedModuleGeneratedDescriptor { Name = "ApiNnsl" },                            // API NN Switching Library
            new UsedModuleGeneratedDescriptor { Name = "ModNnsl" },                            // Module NN Switchng Library

            new UsedModuleGeneratedDescriptor { Name = "LibOpenSSL" },                         // External Lib openssl
            new UsedModuleGeneratedDescriptor { Name = "LibWinLwip_1" },                       // External Lib WinLwIP_1
            new UsedModuleGeneratedDescriptor { Name = "LibWinDirectShowBaseClasses" },        // External Lib Windows Direct Show Classes
            new UsedModuleGeneratedDescriptor { Name = "LibAv-11.7-Winx86.1" },                // External Lib Av Library for windows 11.7 winx86_1
            new UsedModuleGeneratedDescriptor { Name = "LibOpenSSLWin32" },                    // External Lib Open SSL
            new UsedModuleGeneratedDescriptor { Name = "LibStellarisLwip_1" },                 // External Lib Stellaris LwIP 1
            new UsedModuleGeneratedDescriptor { Name = "LibDebian-7.6.0-Linx86.1" },           // External Lib debian gnu linx86
            new UsedModuleGeneratedDescriptor { Name = "AxisAcapSdk-2.0.3" },                  // External Lib axis acap for arm-axis-linux-gnueabihf
            new UsedModuleGeneratedDescriptor { Name = "AxisAcapSdk-2.0.3-MipsIsa32r2el" },    // External Lib axis acap mips isa32r2el
            new UsedModuleGeneratedDescriptor { Name = "AxisAcapSdk-2.0.3-ArmV7hf" },          // External Lib axis acap arm v7 hf

            new UsedModuleGeneratedDescriptor { Name = "ApiSidNsp" },                          // API Security Identification NetSpeaker UIDs
            new UsedModuleGeneratedDescriptor { Name = "ApiCollNsp" },                         // API Call Signaling Link Control NetSpeaker
            new UsedModuleGeneratedDescriptor { Name = "ApiCollCtiNsp" },                      // API Call Signaling Link Control CTI NetSpeaker
            new UsedModuleGeneratedDescriptor { Name = "ApiCollNspCtrl" },                     // API Call Signaling Link Control CTRL NetSpeaker
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFen" },                          // API NetSpeaker Network Constants
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenScanner" },                   // API NetSpeaker Scanner
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenProcess" },                   // API NetSpeaker Process
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenTables" },                    // API NetSpeaker Common Tables
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenTablesSes" },                 // API NetSpeaker Common Tables Session
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenTablesSrv" },                 // API NetSpeaker Common Tables Server
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenTablesLic" },                 // API NetSpeaker Common Tables License
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenCtrl" },                      // API NetSpeaker Interface Control
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenCtrl" },                      // Module NetSpeaker Control
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenCtrlProxy" },                 // Module NetSpeaker Control Proxy
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenCtrlAxis" },                  // Module NetSpeaker Control Axis
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenProxyConnect" },              // Module NetSpeaker Proxy Connect
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwMng" },                     // Module NetSpeaker Firmware Manager
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenMsgBMng" },                   // Module NetSpeaker MessageBase Manager
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenLic" },                       // Module NetSpeaker License Management
            new UsedModuleGeneratedDescriptor { Name = "ModCpNsp" },                           // Module CallPlace NetSpeakers
            new UsedModuleGeneratedDescriptor { Name = "ModSwNsp" },                           // Module Switch NetSpeakers
            new UsedModuleGeneratedDescriptor { Name = "ZenvoFenSrv" },                          // NetSpeaker Server (Streamer and Speaker shared Code)
            new UsedModuleGeneratedDescriptor { Name = "ZenvoFenSrvIcAudio" },                   // NetSpeaker Server Internal Connection Audio
            new UsedModuleGeneratedDescriptor { Name = "ZenvoFenProxy" },                        // NetSpeaker Proxy
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenBo" },                        // API NetSpeaker Binary Object
            new UsedModuleGeneratedDescriptor { Name = "ClusterEllelixSrv" },                     // NetSpeaker Cluster Server
            new UsedModuleGeneratedDescriptor { Name = "ClusterEllelixProxy" },                   // NetSpeaker Cluster Proxy

            new UsedModuleGeneratedDescriptor { Name = "NetSpeaker" },                         // NetSpeaker - linux
            new UsedModuleGeneratedDescriptor { Name = "NetMike" },                            // NetMike - linux
            new UsedModuleGeneratedDescriptor { Name = "NetStreamer" },                        // NetStreamer - linux

            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFw" },                        // API NetSpeaker Firmware
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwSpeaker" },                 // API NetSpeaker Speaker Firmware
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwMike" },                    // API NetSpeaker Mike Firmware
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwCtrl" },                    // Module NetSpeaker Firmware Control
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwLocalMng" },                // Module NetSpeaker Firmware Local EndPoint Management
            new UsedModuleGeneratedDescriptor { Name = "Wrapper" },                            // NetSpeaker msi wrapper
            new UsedModuleGeneratedDescriptor { Name = "SetupCustomActions" },                 // NetSpeaker msi wrapper custom actions
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenLicWin" },                    // API NetSpeaker License Windows
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenCtrlWin" },                   // API NetSpeaker Control Windows
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwWin" },                     // API NetSpeaker Firmware Windows
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwWinPeriph" },               // Module NetSpeaker Firmware Windows Peripherals
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwWinAudio" },                // Module NetSpeaker Firmware Windows Audio

            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenCtrlLin" },                   // API NetSpeaker Control Linux
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwLinx86" },                  // API NetSpeaker Firmware Linux
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwLinx86Audio" },             // Module NetSpeaker Firmware Linux Audio
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwLinx86Periph" },            // Module NetSpeaker Firmware Linux Peripherals
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwAxisAcap" },                // API NetSpeaker Firmware Axis ACAP
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwAxisAcapAudio" },           // Module NetSpeaker Firmware Axis ACAP Audio
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwAxisAcapPeriph" },          // Module NetSpeaker Firmware Axis ACAP Peripherals
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwAxisAcapRtLibs" },          // Uses AxisAcap generated libraries

            new UsedModuleGeneratedDescriptor { Name = "NetSpeakerBoot" },                     // NetSpeaker Boot Firmware
            new UsedModuleGeneratedDescriptor { Name = "NetMikeBoot" },                        // NetMike Boot Firmware
            new UsedModuleGeneratedDescriptor { Name = "NetStreamerBoot" },                    // NetStreamer Boot Firmware
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellaris_V01_05_UpgradeCrt0" }, // API NetSpeaker Firmware Stellaris C Run-Time Startup for Upgrade Rununtime v1.5
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellaris_V01_05_Upgrade" }, // API NetSpeaker Firmware Stellaris for Upgrade Rununtime v1.5
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisSpeaker_V01_05_Upgrade" }, // API NetSpeaker Firmware Stellaris Speaker for Upgrade Rununtime v1.5
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisMike_V01_05_Upgrade" }, // API NetSpeaker Firmware Stellaris Mike for Upgrade Rununtime v1.5
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwStellaris_V01_05_UpgradeCtrl" }, // API NetSpeaker Firmware Stellaris Upgrade Control for Upgrade Rununtime v1.5
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwStellaris_V01_05_DummyBoot" }, // API NetSpeaker Firmware Stellaris empty boot . needed by upgrade in RT 1.5
            new UsedModuleGeneratedDescriptor { Name = "NetSpeaker_V01_05_Upgrade" },          // NetSpeaker_V01_05_Upgrade - linux lib to access V01_05 stellaris NetSpeaker from linux
            new UsedModuleGeneratedDescriptor { Name = "NetMike_V01_05_Upgrade" },             // NetMike_V01_05_Upgrade - linux lib to access V01_05 stellaris NetMike from linux
            new UsedModuleGeneratedDescriptor { Name = "NetStreamer_V01_05_Upgrade" },         // NetStreamer_V01_05_Upgrade - linux lib to access V01_05 stellaris NetStreamer from linux
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisConfigBoot" },     // API NetSpeaker Firmware Stellaris Config Boot
            new UsedModuleGeneratedDescriptor { Name = "NetSpeakerConfigBoot" },               // NetSpeaker Config
            new UsedModuleGeneratedDescriptor { Name = "NetMikeConfigBoot" },                  // NetMike Config
            new UsedModuleGeneratedDescriptor { Name = "NetStreamerConfigBoot" },              // NetStreamer Config
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellaris" },               // API NetSpeaker Firmware Stellaris
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisSpeaker" },        // API NetSpeaker Firmware Stellaris Speaker
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisSpeakerBoot" },    // API NetSpeaker Firmware Stellaris Speaker Boot
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisSpeakerCrt0" },    // API NetSpeaker Firmware Stellaris Speaker C Run-Time Startup
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwStellarisSpeakerPeriph" },  // Module NetSpeaker Firmware Stellaris Speaker Peripherals
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwStellarisSpeakerAudio" },   // Module NetSpeaker Firmware Stellaris Speaker Audio
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisMike" },           // API NetSpeaker Firmware Stellaris Mike
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisMikeBoot" },       // API NetSpeaker Firmware Stellaris Mike Boot
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisMikeCrt0" },       // API NetSpeaker Firmware Stellaris Mike C Run-Time Startup
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwStellarisMikePeriph" },     // Module NetSpeaker Firmware Stellaris Mike Peripherals
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwStellarisMikeAudio" },      // Module NetSpeaker Firmware Stellaris Mike Audio
            new UsedModuleGeneratedDescriptor { Name = "ApiZenvoFenFwStellarisStreamerCrt0" },   // API NetSpeaker Firmware Stellaris Streamer C Run-Time Startup
            new UsedModuleGeneratedDescriptor { Name = "ModZenvoFenFwStellarisFwWriter" },       // Module NetSpeaker Stellaris Firmware Writer

            new UsedModuleGeneratedDescriptor { Name = "DocWatchDoc" },                        // WatchDoc Output Document
            new UsedModuleGeneratedDescriptor { Name = "DocNnlibGlossary" },                   // NetSpeaker NnLib Glossary Document
            new UsedModuleGeneratedDescriptor { Name = "DocNetSpeakerMain" }                   // NetSpeaker Centralized Documentation
        };
    }
}
