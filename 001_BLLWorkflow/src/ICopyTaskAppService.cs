/*
 * Contract for copying a track, given its id, request type codes and names.
 */
namespace BLL.Workflow
{
    public interface ICopyTaskAppService
    {
        void CopyTrack(int trackId, int generalRequestTypeCode, int requestTypeCode, string trackName, string trackNameEn);
    }
}
