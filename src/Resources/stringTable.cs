/*
 * Holds 134 text values, packed as masked UTF-8 bytes in one shared array, and hands each one out
 * through its own accessor, decoding it only when first needed and caching the result. The static
 * constructor fills the byte array and unmasks it in place once, before any member is first used.
 * Each StringResourceN accessor first checks slot N of the shared cache. On a miss, it calls
 * GetString with N, a byte offset and a byte length; GetString decodes that span and stores it in
 * slot N. Taken in slot order, the spans sit back to back from offset 0 to 3123, so each one
 * starts where the previous slot's span ends.
 */
#region

using System.Runtime.InteropServices;
using System.Text;

#endregion

namespace Resources;

#region

#pragma warning disable CS1591, CS8981, SYSLIB1045

// ReSharper disable InconsistentNaming
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class StringTable
{
    /// <summary>
    /// After construction, this array holds plain UTF-8 bytes rather than the masked bytes written
    /// in the initializer. GetString reads from it directly, so any later write to it changes the
    /// text of every slot not yet cached.
    /// </summary>
    internal static byte[] EncodedData;
    /// <summary>
    /// One slot per accessor, indexed 0 to 133; a null slot means that text has not been decoded
    /// yet. The length of 134 must exceed the largest index any accessor passes, or that accessor
    /// throws IndexOutOfRangeException.
    /// </summary>
    internal static string[] CachedStrings;

    /// <summary>
    /// The runtime runs this once, before the first access to any static member. That guarantee is
    /// what stops the unmasking loop from running twice over the same bytes.
    /// </summary>
    static StringTable()
    {
        // Created before any accessor can run, so every slot starts null and the first call to
        // each accessor always misses and decodes.
        CachedStrings = new string[134];
        // Masked bytes, which only become usable text after the loop below removes the
        // position-dependent mask. The offsets and lengths passed by the accessors count positions
        // in this array, not characters.
        EncodedData = new byte[] {
            197, 219, 220, 192, 193, 193, 223, 253, 208, 204, 196, 212, 197, 211, 239, 192, 195, 155, 209, 202, 158, 205,
            217, 204, 199, 218, 194, 212, 210, 153, 213, 197, 250, 197, 233, 228, 235, 228, 229, 233, 242, 246, 226, 237,
            239, 228, 207, 224, 227, 203, 253, 244, 236, 250, 234, 252, 254, 250, 244, 240, 226, 242, 240, 187, 158,
            147, 156, 135, 129, 155, 204, 159, 135, 128, 143, 134, 136, 142, 158, 128, 158, 149, 151, 141, 222, 153, 147,
            136, 156, 151, 132, 158, 157, 146, 154, 156, 164, 184, 188, 168, 162, 163, 133, 169, 174, 170, 163, 164, 168,
            180, 161, 145, 163, 171, 189, 141, 172, 182, 189, 177, 177, 178, 179, 185, 179, 179, 149, 161, 121, 100, 110,
            125, 121, 110, 126, 104, 126, 110, 73, 66, 84, 72, 87, 74, 92, 79, 100, 122, 76, 70, 76, 73, 93, 84, 66, 80,
            70, 95, 77, 120, 107, 104, 96, 96, 96, 106, 75, 120, 107, 103, 78, 125, 99, 127, 116, 80, 110, 120, 126, 124,
            127, 107, 105, 111, 119, 96, 100, 104, 102, 114, 119, 96, 25, 31, 7, 4, 11, 29, 41, 0, 3, 10, 12, 2, 19, 20,
            16, 10, 23, 30, 10, 16, 13, 12, 9, 24, 22, 38, 4, 18, 53, 31, 17, 22, 33, 34, 38, 46, 110, 59, 36, 40, 98,
            47, 41, 34, 35, 41, 55, 32, 116, 117, 118, 121, 29, 55, 57, 62, 57, 58, 62, 54, 118, 35, 60, 48, 138, 199, 193,
            202, 203, 193, 223, 200, 140, 141, 142, 239, 201, 211, 132, 201, 211, 216, 221, 215, 205, 218, 216, 157, 159,
            147, 196, 217, 211, 151, 216, 220, 233, 238, 230, 250, 235, 175, 234, 228, 238, 230, 167, 242, 166, 244, 237,
            226, 244, 242, 246, 254, 190, 244, 249, 228, 178, 250, 227, 177, 248, 248, 224, 181, 152, 142, 139, 134, 137,
            129, 133, 151, 135, 135, 172, 136, 133, 130, 138, 150, 159, 159, 216, 149, 151, 156, 153, 147, 129, 150, 148,
            209, 219, 215, 145, 141, 186, 162, 186, 172, 189, 239, 168, 237, 234, 227, 164, 160, 191, 180, 228, 169, 191,
            189, 172, 240, 138, 173, 181, 188, 190, 243, 253, 241, 246, 179, 181, 172, 89, 11, 90, 76, 67, 78, 69, 67,
            75, 77, 71, 15, 6, 115, 86, 76, 91, 87, 24, 92, 70, 79, 85, 79, 87, 87, 30, 17, 98, 69, 93, 84, 102, 43, 109,
            113, 126, 102, 126, 104, 102, 35, 45, 33, 118, 114, 118, 102, 114, 122, 107, 124, 62, 126, 60, 113, 123, 112,
            117, 127, 101, 114, 52, 97, 5, 75, 3, 12, 11, 31, 76, 24, 17, 10, 14, 6, 70, 43, 13, 6, 31, 21, 11, 28, 94,
            26, 4, 13, 27, 1, 21, 21, 86, 87, 89, 85, 56, 46, 38, 44, 57, 111, 56, 34, 98, 47, 41, 39, 50, 103, 48, 45,
            63, 123, 52, 48, 51, 54, 40, 115, 114, 115, 125, 113, 36, 50, 58, 48, 221, 139, 220, 198, 142, 196, 201, 200,
            210, 131, 213, 210, 207, 201, 195, 133, 244, 212, 204, 153, 210, 214, 223, 216, 220, 192, 213, 213, 150, 154,
            148, 212, 233, 255, 225, 255, 239, 251, 233, 173, 227, 163, 236, 232, 229, 226, 234, 246, 255, 213, 247, 237,
            190, 243, 245, 254, 247, 253, 227, 244, 242, 183, 185, 181, 153, 159, 137, 155, 154, 207, 141, 205, 132, 145,
            133, 132, 198, 147, 150, 140, 155, 151, 216, 150, 140, 223, 157, 158, 134, 154, 134, 144, 130, 146, 212, 148,
            234, 167, 161, 170, 171, 161, 191, 168, 155, 172, 181, 179, 230, 179, 182, 172, 187, 183, 248, 188, 176, 187,
            175, 253, 187, 189, 240, 255, 143, 184, 161, 167, 10, 71, 65, 74, 75, 65, 95, 72, 2, 70, 88, 81, 79, 85, 65,
            86, 26, 82, 86, 25, 80, 80, 72, 29, 75, 86, 68, 17, 64, 86, 88, 92, 110, 94, 102, 104, 108, 99, 105, 45, 118,
            108, 32, 115, 99, 102, 103, 109, 58, 111, 112, 124, 62, 115, 117, 126, 119, 125, 99, 120, 120, 112, 52, 102,
            15, 25, 30, 12, 28, 46, 15, 25, 11, 21, 1, 21, 15, 8, 10, 69, 28, 26, 17, 21, 27, 27, 82, 24, 0, 1, 31, 3,
            27, 18, 7, 6, 43, 44, 45, 61, 39, 59, 32, 40, 38, 38, 52, 32, 47, 43, 5, 53, 42, 23, 49, 58, 59, 49, 47, 56,
            22, 54, 36, 48, 63, 59, 39, 117, 209, 139, 233, 217, 222, 195, 197, 206, 195, 215, 201, 206, 200, 135, 153,
            133, 150, 155, 244, 208, 221, 218, 210, 206, 215, 215, 228, 222, 150, 138, 148, 153, 170, 200, 253, 250, 250,
            224, 225, 232, 240, 163, 189, 161, 170, 167, 208, 252, 234, 254, 184, 164, 190, 179, 188, 212, 225, 224, 229,
            244, 242, 183, 169, 181, 198, 203, 173, 145, 158, 134, 158, 136, 145, 195, 221, 193, 202, 199, 167, 138, 151,
            139, 141, 141, 155, 141, 220, 192, 210, 223, 208, 176, 134, 135, 162, 144, 184, 184, 161, 166, 160, 239, 241,
            237, 238, 227, 147, 181, 167, 179, 177, 182, 250, 230, 248, 177, 170, 171, 172, 174, 232, 252, 255, 163,
            183, 163, 183, 189, 79, 95, 73, 89, 71, 1, 75, 76, 86, 75, 69, 83, 79, 72, 10, 75, 95, 79, 80, 77, 74, 79, 79,
            7, 29, 28, 66, 80, 66, 84, 92, 80, 126, 106, 120, 96, 32, 124, 99, 97, 119, 119, 105, 110, 104, 116, 99, 119,
            117, 110, 104, 108, 112, 115, 117, 112, 123, 103, 117, 117, 56, 116, 123, 120, 62, 3, 9, 29, 78, 9, 5, 1, 7,
            67, 9, 18, 70, 9, 11, 17, 90, 26, 88, 15, 31, 19, 21, 25, 82, 31, 25, 18, 19, 25, 7, 16, 106, 45, 33, 37, 43,
            97, 24, 37, 35, 55, 96, 45, 47, 36, 33, 43, 41, 62, 120, 63, 55, 51, 57, 125, 59, 32, 112, 55, 57, 37, 116,
            121, 138, 197, 199, 221, 142, 252, 197, 202, 204, 194, 212, 212, 212, 194, 132, 211, 223, 201, 209, 223, 215,
            220, 221, 201, 219, 220, 222, 145, 208, 214, 221, 217, 239, 239, 166, 197, 231, 236, 233, 227, 241, 230, 160,
            228, 254, 247, 237, 247, 255, 255, 212, 240, 253, 250, 242, 238, 247, 222, 241, 255, 247, 240, 241, 231, 196,
            162, 134, 128, 154, 134, 141, 129, 139, 153, 133, 160, 149, 158, 138, 134, 210, 210, 216, 148, 139, 140, 136,
            221, 144, 150, 208, 146, 151, 155, 152, 144, 174, 235, 170, 172, 168, 160, 190, 168, 226, 183, 168, 168, 181,
            231, 169, 160, 174, 179, 183, 189, 240, 241, 176, 180, 177, 159, 185, 178, 179, 185, 167, 176, 107, 72, 92,
            64, 88, 78, 88, 68, 77, 77, 114, 68, 85, 82, 72, 81, 105, 78, 91, 90, 91, 76, 79, 29, 15, 19, 28, 17, 115,
            69, 70, 90, 120, 43, 53, 41, 34, 47, 88, 127, 107, 98, 108, 69, 103, 126, 119, 87, 127, 118, 121, 112, 112,
            118, 114, 122, 50, 46, 48, 49, 117, 118, 122, 53, 5, 5, 4, 16, 78, 13, 9, 77, 1, 2, 12, 13, 3, 3, 68, 3, 8,
            20, 21, 89, 31, 17, 92, 28, 1, 0, 21, 28, 20, 27, 13, 85, 57, 34, 47, 39, 43, 43, 108, 58, 43, 55, 40, 97,
            50, 47, 33, 101, 9, 28, 13, 121, 51, 62, 47, 41, 55, 33, 112, 58, 51, 46, 122, 117, 233, 202, 196, 197, 203,
            221, 150, 141, 231, 209, 210, 206, 212, 135, 212, 215, 213, 216, 221, 202, 205, 214, 210, 218, 146, 223, 217,
            210, 211, 217, 199, 208, 176, 171, 203, 230, 224, 233, 229, 234, 247, 241, 229, 209, 243, 229, 232, 236, 249,
            208, 253, 224, 237, 222, 248, 249, 194, 230, 242, 253, 255, 244, 223, 240, 147, 191, 135, 130, 139, 129, 204,
            128, 151, 144, 148, 193, 142, 134, 146, 128, 218, 200, 216, 137, 159, 141, 136, 142, 187, 157, 134, 144, 154,
            158, 144, 213, 162, 174, 169, 173, 171, 189, 159, 138, 151, 238, 129, 177, 182, 139, 173, 166, 191, 181,
            171, 188, 155, 140, 238, 232, 228, 134, 190, 162, 163, 167, 164, 186, 88, 95, 77, 77, 14, 91, 85, 93, 13, 66,
            76, 70, 107, 78, 87, 86, 83, 85, 95, 25, 85, 86, 88, 104, 92, 88, 94, 94, 65, 89, 20, 94, 99, 111, 50, 41,
            35, 34, 33, 32, 47, 65, 69, 70, 79, 73, 84, 80, 88, 87, 81, 90, 62, 84, 89, 68, 65, 122, 119, 127, 119, 99,
            97, 103, 15, 75, 30, 12, 28, 6, 10, 4, 1, 2, 20, 8, 9, 9, 68, 3, 27, 18, 20, 28, 26, 54, 18, 11, 19, 31, 25,
            21, 86, 7, 21, 12, 38, 36, 41, 45, 30, 61, 35, 41, 55, 32, 52, 97, 43, 46, 55, 40, 59, 47, 59, 49, 18, 54, 63,
            56, 60, 32, 53, 113, 56, 56, 32, 117, 211, 206, 220, 137, 216, 206, 192, 196, 198, 131, 136, 207, 196, 193,
            141, 224, 194, 216, 221, 201, 202, 214, 211, 211, 136, 147, 141, 140, 139, 154, 153, 152, 167, 166, 202, 204,
            201, 198, 194, 173, 175, 174, 173, 172, 171, 141, 142, 168, 183, 182, 181, 180, 219, 209, 216, 189, 162, 163,
            162, 165, 166, 167, 164, 165, 218, 223, 208, 217, 222, 223, 220, 221, 219, 215, 208, 209, 214, 215, 212, 213,
            202, 205, 200, 203, 206, 207, 204, 205, 194, 195, 194, 197, 198, 199, 196, 197, 255, 249, 253, 250, 250, 254,
            255, 252, 242, 243, 240, 245, 246, 247, 244, 245, 234, 234, 232, 233, 238, 238, 236, 237, 225, 234, 179, 229,
            178, 229, 236, 225, 18, 29, 73, 79, 79, 22, 25, 26, 68, 21, 22, 23, 16, 70, 70, 64, 13, 2, 90, 0, 88, 13, 94,
            5, 4, 7, 85, 6, 2, 86, 3, 81, 61, 51, 49, 109, 111, 106, 109, 63, 50, 50, 54, 96, 101, 100, 97, 50, 120, 126,
            122, 42, 46, 45, 36, 47, 43, 43, 39, 116, 32, 117, 44, 36, 94, 13, 10, 89, 12, 86, 95, 89, 83, 86, 6, 7, 5, 4,
            84, 83, 73, 76, 26, 73, 78, 75, 24, 74, 71, 68, 22, 69, 79, 69, 22, 64, 43, 40, 127, 47, 126, 121, 126, 116,
            114, 37, 38, 39, 37, 118, 114, 125, 106, 62, 107, 97, 60, 111, 101, 101, 49, 96, 49, 96, 96, 98, 100, 51, 147,
            206, 155, 202, 159, 204, 157, 148, 196, 146, 144, 149, 197, 197, 194, 198, 220, 142, 217, 221, 219, 217, 142,
            223, 131, 213, 210, 210, 208, 129, 208, 211, 185, 191, 186, 190, 190, 237, 184, 190, 181, 186, 180, 226, 227,
            181, 224, 176, 254, 254, 252, 248, 252, 254, 168, 164, 161, 242, 242, 242, 167, 245, 166, 166, 220, 222, 223,
            143, 138, 141, 221, 136, 214, 135, 131, 217, 208, 222, 128, 134, 203, 195, 200, 159, 198, 206, 196, 156, 194,
            145, 199, 194, 148, 192, 192, 194, 248, 243, 254, 252, 252, 247, 249, 172, 246, 165, 248, 242, 165, 254, 166,
            242, 227, 238, 232, 189, 191, 237, 190, 237, 147, 163, 185, 146, 183, 187, 184, 135, 79, 88, 93, 69, 90, 125,
            73, 94, 82, 76, 78, 82, 67, 7, 25, 5, 21, 90, 72, 80, 17, 73, 13, 18, 126, 90, 83, 84, 88, 68, 81, 26, 75,
            104, 124, 96, 120, 110, 120, 104, 45, 98, 112, 104, 41, 113, 53, 42, 86, 114, 123, 124, 112, 108, 121, 50,
            65, 103, 113, 99, 98, 67, 102, 124, 11, 7, 59, 46, 59, 19, 41, 3, 22, 6, 18, 65, 4, 8, 16, 13, 90, 15, 16,
            28, 94, 19, 21, 30, 23, 29, 3, 20, 86, 28, 17, 12, 106, 42, 38, 45, 110, 59, 36, 40, 98, 38, 45, 32, 47, 43,
            100, 36, 62, 63, 42, 60, 45, 44, 124, 36, 61, 38, 112, 33, 35, 37, 55, 61, 203, 216, 205, 205, 142, 216, 197,
            217, 202, 141, 195, 205, 201, 196, 207, 241, 210, 222, 152, 213, 215, 220, 217, 211, 193, 214, 144, 215, 223,
            219, 209, 149, 233, 228, 253, 229, 234, 175, 226, 226, 246, 163, 226, 228, 166, 241, 225, 247, 243, 253, 241,
            252, 250, 191, 180, 232, 252, 225, 245, 242, 249, 240, 250, 252, 144, 142, 140, 201, 157, 134, 139, 131, 139,
            141, 135, 193, 141, 130, 157, 204, 212, 219, 168, 149, 155, 158, 143, 152, 210, 144, 159, 159, 130, 150, 151,
            129, 234, 184, 189, 185, 190, 160, 190, 185, 236, 151, 168, 164, 230, 171, 173, 166, 191, 181, 171, 188, 254,
            185, 181, 177, 183, 243, 179, 190, 163, 187, 176, 245, 68, 68, 92, 9, 76, 74, 12, 68, 79, 83, 79, 83, 82, 66,
            64, 5, 88, 94, 91, 88, 75, 76, 89, 29, 70, 91, 85, 17, 90, 94, 87, 80, 100, 120, 109, 41, 121, 110, 127, 45,
            97, 107, 97, 111, 97, 98, 96, 37, 123, 111, 56, 109, 118, 122, 60, 110, 115, 126, 117, 49, 98, 126, 121, 112,
            68, 75, 56, 5, 11, 14, 31, 8, 66, 23, 18, 24, 70, 6, 3, 4, 19, 21, 86, 56, 94, 25, 14, 24, 23, 83, 4, 3, 31,
            22, 24, 85, 35, 56, 104, 39, 33, 59, 108, 34, 36, 37, 37, 51, 35, 35, 100, 35, 53, 41, 120, 28, 48, 43, 57,
            47, 114, 50, 112, 39, 55, 59, 61, 49, 138, 206, 197, 200, 199, 195, 140, 204, 198, 199, 210, 196, 213, 212,
            132, 209, 213, 155, 203, 205, 223, 205, 200, 157, 203, 220, 197, 195, 150, 209, 198, 208, 239, 171, 252, 251,
            231, 238, 224, 163, 214, 235, 233, 242, 166, 228, 235, 232, 234, 238, 236, 252, 236, 191, 253, 241, 224, 246,
            241, 245, 239, 183, 252, 244, 153, 203, 137, 201, 206, 131, 133, 142, 135, 141, 147, 132, 221, 199, 144, 141,
            159, 219, 158, 139, 155, 154, 220, 137, 128, 154, 145, 157, 214, 158, 135, 213, 165, 165, 164, 176, 238, 169,
            163, 191, 226, 148, 161, 168, 178, 174, 170, 162, 250, 189, 183, 171, 254, 171, 180, 180, 161, 243, 179, 190,
            187, 167, 161, 161, 79, 89, 15, 90, 14, 76, 64, 66, 65, 72, 0, 85, 73, 7, 71, 68, 78, 88, 80, 25, 75, 79, 28,
            74, 91, 71, 88, 17, 66, 95, 81, 21, 102, 98, 107, 108, 96, 124, 101, 99, 101, 35, 115, 100, 116, 113, 97,
            119, 52, 53, 54, 77, 118, 118, 111, 61, 113, 124, 125, 97, 99, 99, 113, 103, 77, 24, 72, 10, 2, 0, 15, 6, 66,
            10, 19, 65, 4, 2, 12, 12, 20, 31, 88, 13, 22, 26, 92, 17, 27, 16, 21, 31, 5, 30, 26, 18, 106, 56, 45, 59, 56,
            42, 62, 106, 49, 111, 96, 50, 41, 103, 48, 45, 63, 123, 54, 60, 41, 127, 48, 52, 49, 54, 62, 34, 51, 119, 61,
            38, 196, 140, 220, 137, 216, 206, 192, 196, 198, 131, 217, 196, 210, 137, 132, 241, 207, 201, 214, 153, 209,
            209, 156, 220, 199, 199, 223, 220, 215, 195, 221, 214, 170, 255, 225, 228, 235, 175, 229, 227, 162, 212, 233,
            239, 226, 232, 243, 246, 186, 179, 203, 252, 234, 235, 245, 243, 245, 224, 176, 175, 182, 195, 253, 248, 143,
            203, 206, 201, 130, 142, 130, 138, 151, 130, 135, 132, 198, 217, 196, 161, 155, 143, 157, 217, 216, 223, 136,
            148, 159, 150, 217, 221, 214, 131, 156, 144, 164, 235, 188, 187, 183, 239, 173, 170, 163, 170, 174, 239, 146,
            175, 161, 229, 182, 178, 187, 188, 176, 172, 185, 253, 177, 188, 165, 189, 178, 247, 186, 186, 94, 11, 74, 76,
            14, 89, 73, 95, 75, 69, 73, 68, 66, 7, 12, 80, 84, 73, 93, 90, 81, 88, 82, 84, 72, 86, 84, 17, 69, 94, 83,
            91, 99, 101, 111, 41, 101, 106, 117, 36, 44, 35, 80, 109, 99, 102, 119, 96, 58, 120, 119, 119, 106, 126, 127,
            105, 50, 96, 101, 97, 102, 120, 102, 97, 68, 63, 0, 12, 78, 3, 5, 14, 7, 13, 19, 8, 8, 0, 68, 22, 31, 9, 14,
            28, 12, 95, 29, 30, 17, 22, 0, 5, 19, 19, 84, 1, 34, 46, 104, 59, 43, 62, 57, 40, 49, 55, 108, 97, 36, 50, 48,
            101, 46, 51, 61, 121, 50, 54, 63, 56, 60, 32, 53, 113, 53, 56, 33, 57, 206, 139, 198, 198, 218, 143, 206, 200,
            130, 208, 193, 215, 195, 195, 132, 202, 212, 155, 204, 209, 215, 204, 156, 222, 221, 222, 192, 196, 194, 210,
            198, 155, 170, 198, 233, 226, 235, 175, 255, 248, 240, 230, 160, 248, 233, 242, 246, 165, 251, 248, 251, 246,
            235, 241, 232, 189, 241, 242, 254, 177, 225, 229, 253, 225, 143, 203, 156, 134, 206, 195, 204, 130, 144, 195,
            146, 148, 136, 199, 144, 141, 147, 136, 216, 137, 140, 144, 155, 143, 147, 158, 208, 144, 133, 215, 149, 155,
            234, 170, 172, 164, 167, 161, 165, 190, 182, 177, 161, 181, 169, 181, 232, 229, 174, 179, 189, 183, 254, 171,
            174, 164, 242, 178, 183, 176, 191, 185, 250, 180, 73, 95, 65, 95, 75, 74, 84, 93, 75, 81, 69, 69, 114, 85,
            77, 68, 86, 27, 75, 77, 95, 77, 72, 29, 84, 82, 89, 93, 83, 83, 26, 102, 111, 127, 68, 96, 109, 106, 98, 126,
            103, 81, 101, 114, 115, 107, 112, 76, 105, 77, 121, 117, 119, 123, 60, 32, 50, 69, 117, 99, 127, 113, 125,
            118, 11, 31, 1, 6, 0, 61, 9, 30, 23, 15, 20, 77, 70, 36, 8, 4, 19, 22, 11, 89, 67, 95, 49, 36, 62, 58, 51, 41,
            91, 54, 36, 60, 103, 0, 45, 48, 29, 42, 62, 59, 39, 49, 96, 51, 35, 51, 49, 55, 52, 62, 60, 121, 126, 10, 50,
            60, 48, 63, 53, 113, 34, 56, 116, 39, 207, 202, 203, 193, 142, 219, 196, 200, 130, 207, 201, 194, 195, 201,
            215, 204, 212, 220, 152, 202, 219, 205, 202, 216, 192, 137, 144, 158, 215, 199, 221, 154, 252, 186, 167, 197,
            231, 236, 233, 227, 241, 230, 175, 215, 231, 235, 237, 225, 251, 239, 253
        };
        // Unmasks in place by XORing each byte with its own position and with 0xAA. The XOR result
        // is an int, and the byte cast keeps only its low eight bits, so only the low byte of i
        // matters and the mask repeats every 256 positions. For example, positions 5 and 261 get
        // the same mask. Because XOR undoes itself, running this loop a second time would bring
        // the masked bytes back.
        for (var i = 0; i < EncodedData.Length; i++)
            EncodedData[i] = (byte)(EncodedData[i] ^ i ^ 0xAA);
    }

    /// <summary>
    /// Decodes one span and records it in the cache. The caller supplies all three values, and
    /// index must be the same slot the caller checks. Otherwise the caller's slot stays null and
    /// decodes again on every call, while another accessor's slot receives this text.
    /// </summary>
    private static string GetString(int index, int offset, int length)
    {
        // length counts bytes, so a span holding multi-byte UTF-8 sequences yields a string with
        // fewer characters than length. A span reaching past the end of the array makes this throw
        // ArgumentOutOfRangeException, and nothing is cached.
        var value = Encoding.UTF8.GetString(EncodedData, offset, length);
        // Storing the result turns every later call for this slot into a plain array read. If two
        // threads miss the same slot at once, each decodes and stores its own string; both strings
        // hold the same text.
        CachedStrings[index] = value;
        // Returns the string it just built instead of rereading the slot. The caller therefore
        // gets this call's result even if another thread has stored to the slot in the meantime.
        return value;
    }

    /// <summary>
    /// Every accessor follows this shape: slot N, start offset, byte length. Because the spans
    /// abut, changing one span's length means moving the offsets of all spans after it.
    /// </summary>
    public static string StringResource0()
    {
        // The ?? returns the cached string when slot 0 is non-null and decodes only otherwise.
        // Slot 0 opens the packing at offset 0 and covers 7 bytes, so it ends just before offset
        // 7.
        return CachedStrings[0] ?? GetString(0, 0, 7);
    }

    public static string StringResource2()
    {
        // Offset 30 equals 7 + 23, the end of slot 1's span, even though slot 1's accessor is
        // declared further down. Declaration order has no effect; only the index and offset passed
        // here matter.
        return CachedStrings[2] ?? GetString(2, 30, 7);
    }

    public static string StringResource4()
    {
        // Starts at offset 37, the same offset as slot 3, because slot 3 has length zero and uses
        // no bytes. This span covers positions 37 to 39.
        return CachedStrings[4] ?? GetString(4, 37, 3);
    }

    public static string StringResource6()
    {
        // 52 = 40 + 12, the end of slot 5's span; its 15 bytes run up to position 66.
        return CachedStrings[6] ?? GetString(6, 52, 15);
    }

    public static string StringResource8()
    {
        // 81 = 67 + 14, directly after slot 7. Its 9 bytes end at 89, and slot 9 begins at 90.
        return CachedStrings[8] ?? GetString(8, 81, 9);
    }

    public static string StringResource10()
    {
        // 95 = 90 + 5, the end of slot 9; its 9 bytes run from 95 through 103.
        return CachedStrings[10] ?? GetString(10, 95, 9);
    }

    public static string StringResource12()
    {
        return CachedStrings[12] ?? GetString(12, 115, 5);
    }

    public static string StringResource14()
    {
        // A 31-byte span from 128 through 158, ending just before slot 15 at 159.
        return CachedStrings[14] ?? GetString(14, 128, 31);
    }

    public static string StringResource16()
    {
        // A single-byte span at position 170; slot 17 takes the next byte, at 171.
        return CachedStrings[16] ?? GetString(16, 170, 1);
    }

    public static string StringResource18()
    {
        return CachedStrings[18] ?? GetString(18, 172, 6);
    }

    public static string StringResource20()
    {
        // Four bytes, 186 through 189; slot 21 starts at 190.
        return CachedStrings[20] ?? GetString(20, 186, 4);
    }

    public static string StringResource22()
    {
        return CachedStrings[22] ?? GetString(22, 203, 8);
    }

    public static string StringResource24()
    {
        // 24 bytes from 220 to 243; slot 25 follows at 244.
        return CachedStrings[24] ?? GetString(24, 220, 24);
    }

    public static string StringResource26()
    {
        // 63 bytes from 267 to 329, the longest span among slots 0 to 38.
        return CachedStrings[26] ?? GetString(26, 267, 63);
    }

    public static string StringResource28()
    {
        return CachedStrings[28] ?? GetString(28, 338, 9);
    }

    public static string StringResource30()
    {
        // One byte at 358, between slot 29 (347 + 11 = 358) and slot 31 at 359.
        return CachedStrings[30] ?? GetString(30, 358, 1);
    }

    public static string StringResource32()
    {
        // 361 = 359 + 2, the end of slot 31's two bytes; this span runs 11 bytes, to 371.
        return CachedStrings[32] ?? GetString(32, 361, 11);
    }

    public static string StringResource34()
    {
        return CachedStrings[34] ?? GetString(34, 380, 4);
    }

    public static string StringResource36()
    {
        return CachedStrings[36] ?? GetString(36, 385, 10);
    }

    public static string StringResource38()
    {
        return CachedStrings[38] ?? GetString(38, 397, 15);
    }

    public static string StringResource40()
    {
        // 461 = 412 + 49, the end of slot 39's 49-byte span.
        return CachedStrings[40] ?? GetString(40, 461, 16);
    }

    public static string StringResource42()
    {
        return CachedStrings[42] ?? GetString(42, 505, 23);
    }

    public static string StringResource44()
    {
        // 55 bytes, positions 561 through 615; slot 45 starts at 616.
        return CachedStrings[44] ?? GetString(44, 561, 55);
    }

    public static string StringResource46()
    {
        return CachedStrings[46] ?? GetString(46, 635, 1);
    }

    public static string StringResource48()
    {
        // 660 = 636 + 24, directly after slot 47's span.
        return CachedStrings[48] ?? GetString(48, 660, 13);
    }

    public static string StringResource50()
    {
        return CachedStrings[50] ?? GetString(50, 709, 18);
    }

    /// <summary>
    /// Declared among the even slots, yet it fills the gap between slot 0 (positions 0 to 6) and
    /// slot 2 (starting at 30), since 7 + 23 = 30.
    /// </summary>
    public static string StringResource1()
    {
        return CachedStrings[1] ?? GetString(1, 7, 23);
    }

    public static string StringResource52()
    {
        // 732 = 727 + 5, the end of slot 51. The even slots from 52 on are declared before the odd
        // ones, but each span still follows the one with the previous index.
        return CachedStrings[52] ?? GetString(52, 732, 7);
    }

    public static string StringResource54()
    {
        return CachedStrings[54] ?? GetString(54, 744, 6);
    }

    public static string StringResource56()
    {
        return CachedStrings[56] ?? GetString(56, 767, 3);
    }

    public static string StringResource58()
    {
        return CachedStrings[58] ?? GetString(58, 784, 15);
    }

    public static string StringResource60()
    {
        return CachedStrings[60] ?? GetString(60, 812, 9);
    }

    public static string StringResource62()
    {
        return CachedStrings[62] ?? GetString(62, 832, 12);
    }

    public static string StringResource64()
    {
        return CachedStrings[64] ?? GetString(64, 857, 15);
    }

    public static string StringResource66()
    {
        // 31 bytes starting at 883 = 872 + 11, right after slot 65.
        return CachedStrings[66] ?? GetString(66, 883, 31);
    }

    public static string StringResource68()
    {
        // 38 bytes from 960; 960 + 38 = 998, which is where slot 69 starts.
        return CachedStrings[68] ?? GetString(68, 960, 38);
    }

    public static string StringResource70()
    {
        return CachedStrings[70] ?? GetString(70, 1023, 6);
    }

    public static string StringResource72()
    {
        return CachedStrings[72] ?? GetString(72, 1059, 15);
    }

    public static string StringResource74()
    {
        return CachedStrings[74] ?? GetString(74, 1141, 4);
    }

    public static string StringResource76()
    {
        return CachedStrings[76] ?? GetString(76, 1168, 10);
    }

    public static string StringResource78()
    {
        return CachedStrings[78] ?? GetString(78, 1188, 23);
    }

    public static string StringResource80()
    {
        // 26 bytes from 1288 = 1211 + 77, the end of slot 79's span.
        return CachedStrings[80] ?? GetString(80, 1288, 26);
    }

    public static string StringResource82()
    {
        return CachedStrings[82] ?? GetString(82, 1333, 12);
    }

    public static string StringResource84()
    {
        // 1368 = 1345 + 23, the end of slot 83; its 14 bytes run up to 1381.
        return CachedStrings[84] ?? GetString(84, 1368, 14);
    }

    public static string StringResource86()
    {
        return CachedStrings[86] ?? GetString(86, 1396, 5);
    }

    public static string StringResource88()
    {
        return CachedStrings[88] ?? GetString(88, 1420, 11);
    }

    public static string StringResource90()
    {
        return CachedStrings[90] ?? GetString(90, 1444, 10);
    }

    public static string StringResource92()
    {
        // 29 bytes, positions 1464 through 1492; slot 93 begins at 1493.
        return CachedStrings[92] ?? GetString(92, 1464, 29);
    }

    public static string StringResource94()
    {
        return CachedStrings[94] ?? GetString(94, 1508, 16);
    }

    public static string StringResource96()
    {
        return CachedStrings[96] ?? GetString(96, 1551, 11);
    }

    public static string StringResource98()
    {
        return CachedStrings[98] ?? GetString(98, 1564, 1);
    }

    public static string StringResource100()
    {
        return CachedStrings[100] ?? GetString(100, 1576, 6);
    }

    public static string StringResource102()
    {
        // The longest span: 320 bytes, from 1592 to 1911. If it holds multi-byte sequences, the
        // resulting string has fewer than 320 characters.
        return CachedStrings[102] ?? GetString(102, 1592, 320);
    }

    public static string StringResource53()
    {
        // 739 = 732 + 7, directly after slot 52's span.
        return CachedStrings[53] ?? GetString(53, 739, 5);
    }

    public static string StringResource55()
    {
        return CachedStrings[55] ?? GetString(55, 750, 17);
    }

    public static string StringResource57()
    {
        return CachedStrings[57] ?? GetString(57, 770, 14);
    }

    public static string StringResource59()
    {
        return CachedStrings[59] ?? GetString(59, 799, 13);
    }

    public static string StringResource61()
    {
        return CachedStrings[61] ?? GetString(61, 821, 11);
    }

    public static string StringResource63()
    {
        return CachedStrings[63] ?? GetString(63, 844, 13);
    }

    public static string StringResource65()
    {
        return CachedStrings[65] ?? GetString(65, 872, 11);
    }

    public static string StringResource67()
    {
        // 46 bytes starting at 914 = 883 + 31, the end of slot 66.
        return CachedStrings[67] ?? GetString(67, 914, 46);
    }

    public static string StringResource69()
    {
        return CachedStrings[69] ?? GetString(69, 998, 25);
    }

    public static string StringResource71()
    {
        return CachedStrings[71] ?? GetString(71, 1029, 30);
    }

    public static string StringResource73()
    {
        // 67 bytes, positions 1074 through 1140; slot 74 starts at 1141.
        return CachedStrings[73] ?? GetString(73, 1074, 67);
    }

    public static string StringResource75()
    {
        return CachedStrings[75] ?? GetString(75, 1145, 23);
    }

    public static string StringResource77()
    {
        return CachedStrings[77] ?? GetString(77, 1178, 10);
    }

    public static string StringResource79()
    {
        // 77 bytes from 1211; 1211 + 77 = 1288, which is slot 80's offset.
        return CachedStrings[79] ?? GetString(79, 1211, 77);
    }

    public static string StringResource81()
    {
        return CachedStrings[81] ?? GetString(81, 1314, 19);
    }

    public static string StringResource83()
    {
        return CachedStrings[83] ?? GetString(83, 1345, 23);
    }

    public static string StringResource85()
    {
        return CachedStrings[85] ?? GetString(85, 1382, 14);
    }

    public static string StringResource87()
    {
        return CachedStrings[87] ?? GetString(87, 1401, 19);
    }

    public static string StringResource89()
    {
        return CachedStrings[89] ?? GetString(89, 1431, 13);
    }

    public static string StringResource91()
    {
        return CachedStrings[91] ?? GetString(91, 1454, 10);
    }

    public static string StringResource93()
    {
        return CachedStrings[93] ?? GetString(93, 1493, 15);
    }

    public static string StringResource95()
    {
        return CachedStrings[95] ?? GetString(95, 1524, 27);
    }

    public static string StringResource97()
    {
        // Two bytes, at 1562 and 1563; slot 98 takes position 1564.
        return CachedStrings[97] ?? GetString(97, 1562, 2);
    }

    public static string StringResource99()
    {
        return CachedStrings[99] ?? GetString(99, 1565, 11);
    }

    public static string StringResource101()
    {
        return CachedStrings[101] ?? GetString(101, 1582, 10);
    }

    public static string StringResource103()
    {
        // 1912 = 1592 + 320, the position directly after the longest span.
        return CachedStrings[103] ?? GetString(103, 1912, 13);
    }

    public static string StringResource3()
    {
        // With length zero, GetString returns an empty string. That string is non-null, so it is
        // cached and later calls skip decoding. Offset 37 is also where slot 4 starts.
        return CachedStrings[3] ?? GetString(3, 37, 0);
    }

    public static string StringResource105()
    {
        return CachedStrings[105] ?? GetString(105, 1936, 24);
    }

    public static string StringResource104()
    {
        // Declared after slot 105, yet its span sits between slot 103 and slot 105: 1925 = 1912 +
        // 13, and 1925 + 11 = 1936, which is slot 105's offset.
        return CachedStrings[104] ?? GetString(104, 1925, 11);
    }

    public static string StringResource107()
    {
        return CachedStrings[107] ?? GetString(107, 1986, 4);
    }

    public static string StringResource109()
    {
        return CachedStrings[109] ?? GetString(109, 2058, 5);
    }

    public static string StringResource111()
    {
        return CachedStrings[111] ?? GetString(111, 2153, 106);
    }

    public static string StringResource113()
    {
        // 53 bytes starting at 2291 = 2259 + 32, the end of slot 112.
        return CachedStrings[113] ?? GetString(113, 2291, 53);
    }

    public static string StringResource115()
    {
        return CachedStrings[115] ?? GetString(115, 2372, 37);
    }

    public static string StringResource117()
    {
        // 185 bytes, from 2483 to 2667, the second-longest span after slot 102's.
        return CachedStrings[117] ?? GetString(117, 2483, 185);
    }

    public static string StringResource119()
    {
        // 132 bytes from 2753, ending at 2884, just before slot 120 at 2885.
        return CachedStrings[119] ?? GetString(119, 2753, 132);
    }

    public static string StringResource121()
    {
        return CachedStrings[121] ?? GetString(121, 2943, 6);
    }

    public static string StringResource123()
    {
        return CachedStrings[123] ?? GetString(123, 2956, 19);
    }

    public static string StringResource125()
    {
        return CachedStrings[125] ?? GetString(125, 2991, 10);
    }

    public static string StringResource127()
    {
        return CachedStrings[127] ?? GetString(127, 3019, 11);
    }

    public static string StringResource129()
    {
        return CachedStrings[129] ?? GetString(129, 3035, 9);
    }

    public static string StringResource131()
    {
        // One byte at 3060, between slot 130 (3044 + 16 = 3060) and slot 132 at 3061.
        return CachedStrings[131] ?? GetString(131, 3060, 1);
    }

    public static string StringResource133()
    {
        // The last span by offset: 3099 + 24 = 3123. Together, the accessors cover positions 0
        // through 3122 with no gap and no overlap.
        return CachedStrings[133] ?? GetString(133, 3099, 24);
    }

    public static string StringResource106()
    {
        return CachedStrings[106] ?? GetString(106, 1960, 26);
    }

    public static string StringResource110()
    {
        // 90 bytes from 2063; 2063 + 90 = 2153, which is slot 111's offset.
        return CachedStrings[110] ?? GetString(110, 2063, 90);
    }

    public static string StringResource114()
    {
        return CachedStrings[114] ?? GetString(114, 2344, 28);
    }

    public static string StringResource118()
    {
        // 85 bytes starting at 2668 = 2483 + 185, the end of slot 117.
        return CachedStrings[118] ?? GetString(118, 2668, 85);
    }

    public static string StringResource122()
    {
        return CachedStrings[122] ?? GetString(122, 2949, 7);
    }

    public static string StringResource126()
    {
        return CachedStrings[126] ?? GetString(126, 3001, 18);
    }

    public static string StringResource130()
    {
        return CachedStrings[130] ?? GetString(130, 3044, 16);
    }

    public static string StringResource108()
    {
        // 68 bytes starting at 1990 = 1986 + 4, right after slot 107's four bytes.
        return CachedStrings[108] ?? GetString(108, 1990, 68);
    }

    public static string StringResource112()
    {
        return CachedStrings[112] ?? GetString(112, 2259, 32);
    }

    public static string StringResource116()
    {
        return CachedStrings[116] ?? GetString(116, 2409, 74);
    }

    public static string StringResource120()
    {
        // 58 bytes, positions 2885 through 2942; slot 121 begins at 2943.
        return CachedStrings[120] ?? GetString(120, 2885, 58);
    }

    public static string StringResource124()
    {
        return CachedStrings[124] ?? GetString(124, 2975, 16);
    }

    public static string StringResource128()
    {
        return CachedStrings[128] ?? GetString(128, 3030, 5);
    }

    public static string StringResource132()
    {
        // 38 bytes from 3061, right after single-byte slot 131, running up to 3098.
        return CachedStrings[132] ?? GetString(132, 3061, 38);
    }

    public static string StringResource5()
    {
        // 40 = 37 + 3, the end of slot 4. Since slot 3 is empty, slots 2, 4 and 5 run back to
        // back.
        return CachedStrings[5] ?? GetString(5, 40, 12);
    }

    public static string StringResource7()
    {
        return CachedStrings[7] ?? GetString(7, 67, 14);
    }

    public static string StringResource9()
    {
        return CachedStrings[9] ?? GetString(9, 90, 5);
    }

    public static string StringResource11()
    {
        return CachedStrings[11] ?? GetString(11, 104, 11);
    }

    public static string StringResource13()
    {
        // 120 = 115 + 5, the end of slot 12; its 8 bytes reach 127, where slot 14 begins at 128.
        return CachedStrings[13] ?? GetString(13, 120, 8);
    }

    public static string StringResource15()
    {
        return CachedStrings[15] ?? GetString(15, 159, 11);
    }

    public static string StringResource17()
    {
        // One byte at 171, following slot 16's single byte at 170.
        return CachedStrings[17] ?? GetString(17, 171, 1);
    }

    public static string StringResource19()
    {
        return CachedStrings[19] ?? GetString(19, 178, 8);
    }

    public static string StringResource21()
    {
        return CachedStrings[21] ?? GetString(21, 190, 13);
    }

    public static string StringResource23()
    {
        return CachedStrings[23] ?? GetString(23, 211, 9);
    }

    public static string StringResource25()
    {
        return CachedStrings[25] ?? GetString(25, 244, 23);
    }

    public static string StringResource27()
    {
        return CachedStrings[27] ?? GetString(27, 330, 8);
    }

    public static string StringResource29()
    {
        return CachedStrings[29] ?? GetString(29, 347, 11);
    }

    public static string StringResource31()
    {
        // Two bytes, at 359 and 360.
        return CachedStrings[31] ?? GetString(31, 359, 2);
    }

    public static string StringResource33()
    {
        return CachedStrings[33] ?? GetString(33, 372, 8);
    }

    public static string StringResource35()
    {
        // One byte at 384, between slot 34 (380 to 383) and slot 36 at 385.
        return CachedStrings[35] ?? GetString(35, 384, 1);
    }

    public static string StringResource37()
    {
        return CachedStrings[37] ?? GetString(37, 395, 2);
    }

    public static string StringResource39()
    {
        // 49 bytes starting at 412 = 397 + 15, the end of slot 38.
        return CachedStrings[39] ?? GetString(39, 412, 49);
    }

    public static string StringResource41()
    {
        return CachedStrings[41] ?? GetString(41, 477, 28);
    }

    public static string StringResource43()
    {
        return CachedStrings[43] ?? GetString(43, 528, 33);
    }

    public static string StringResource45()
    {
        return CachedStrings[45] ?? GetString(45, 616, 19);
    }

    public static string StringResource47()
    {
        return CachedStrings[47] ?? GetString(47, 636, 24);
    }

    public static string StringResource49()
    {
        // 36 bytes, from 673 to 708; slot 50 starts at 709.
        return CachedStrings[49] ?? GetString(49, 673, 36);
    }

    public static string StringResource51()
    {
        // Five bytes, 727 through 731, the highest odd slot below 53. Slot 52 begins at 732.
        return CachedStrings[51] ?? GetString(51, 727, 5);
    }
}
#pragma warning restore CS1591, CS8981, SYSLIB1045
// ReSharper restore InconsistentNaming
#endregion
