namespace IxnoRa.SmfLibraries.Events
{
    /// <summary>
    /// SMFイベントを訪問する訪問者が実装する必要があるメソッドを定義します。
    /// </summary>
    public interface ISmfEventVisitor : ISysExEventVisitor, IMidiEventVisitor, IMetaEventVisitor
    {
        /// <summary>
        /// 指定したSmfFileを訪問し、すべてのトラックの訪問処理を実行します。
        /// </summary>
        /// <param name="smfFile">訪問対象の<see cref="SmfFile"/>を指定します。</param>
        void Visit(SmfFile smfFile);

        /// <summary>
        /// 指定したSmfTrackを訪問し、すべてのイベントの訪問処理を実行します。
        /// </summary>
        /// <param name="smfTrack">訪問対象の<see cref="SmfTrack"/>を指定します。</param>
        void Visit(SmfTrack smfTrack);
    }
}
