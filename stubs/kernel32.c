/* Stand-in for Windows' kernel32.dll off Windows: only GetVolumeInformation, which
 * CCommon.GetVolumeSerial calls. The volume serial is the low 32 bits of the file system id
 * that statvfs() gives for the volume's root. */
#include <string.h>
#include <sys/statvfs.h>

long GetVolumeInformation(const char *PathName,
                          char *VolumeNameBuffer, unsigned int VolumeNameSize,
                          unsigned int *VolumeSerialNumber,
                          unsigned int *MaximumComponentLength,
                          unsigned int *FileSystemFlags,
                          char *FileSystemNameBuffer, unsigned int FileSystemNameSize)
{
    char root[4096];
    struct statvfs st;
    /* The path comes as "<drive>:\"; the part before the ':' is the volume's root. */
    size_t n = strcspn(PathName, ":");
    if (n == 0 || n >= sizeof root)
        return 0;
    memcpy(root, PathName, n);
    root[n] = '\0';
    if (statvfs(root, &st) != 0)
        return 0;
    *VolumeSerialNumber = (unsigned int)st.f_fsid;
    *MaximumComponentLength = (unsigned int)st.f_namemax;
    *FileSystemFlags = 0;
    if (VolumeNameSize > 0)
        VolumeNameBuffer[0] = '\0';
    if (FileSystemNameSize > 0)
        FileSystemNameBuffer[0] = '\0';
    return 1;
}
