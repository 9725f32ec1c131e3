/*
 * Turns sampled I/Q lists into demodulated results: constellation points, EVM values, FM traces,
 * phase trees and eye-diagram traces, plus tables that pick a sample clock and buffer size for a
 * data rate. In one path, getBasicParaByDigtal estimates a symbol head, transition peaks, a circle
 * centre and a mean radius, and packs them in a tuple that dealWithIQByDigtal and the tuple-based
 * getEyeLines unpack in the same item order. In another path, LoadPatternFile reduces a reference
 * pattern to rings, phases and spacings. The list-based dealPhase then normalises amplitude,
 * learns an I/Q offset by fitting circles, and tracks phase error with a loop whose gains are the
 * shared static fM, fN and factor. Callers pass in the output lists and dictionaries, and each
 * method clears those first, except where noted below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.IO;
 

namespace CallaZa
{
    /// <summary>
    /// Every member is static, so fM, fN and factor are process-wide: changing them alters every
    /// later call of either dealPhase overload.
    /// </summary>
    public class Demodulation
    {
        /// <summary>
        /// Frequency-demodulation charts (SADemodulation.ChartIndex, FreqChartName) whose analysis
        /// dealWithIQByDigtal adds: FSK4 the frequency table, FSK the FM trace, APSK the phase tree.
        /// </summary>
        public enum DemodMode
        {
            FSK4 = 0,
            FSK = 1,
            APSK = 2
        }

        public static bool triggerFreq = false;    //开启自触发
        public static bool correctFreq = false;     //开启对齐
        public static bool demodRun = false;        //用于判断解调是否正在运行

        //功能列表表格
        public static string[] ChartName = new string[] { "Constellation", "EVM", "Eyes display", "I&Q phase" };
        /// <summary>
        /// The first three entries line up with the DemodMode values 0, 1 and 2. The remaining
        /// entries repeat ChartName in the same order.
        /// </summary>
        public static string[] FreqChartName = new string[] { "Freq Table", "FM","Phase Tree", "Constellation", "EVM", "Eyes display", "I&Q phase" }; 
        /// <summary>
        /// Scales the running phase correction after each update: old = (old + delta) * factor. At
        /// 1.0 the correction is a plain running sum; a value below 1 makes older corrections fade.
        /// </summary>
        public static double factor = 1.0;   //速率频偏的权值系数
        /// <summary>
        /// Gain on the newest phase error in delta = error * fM + delta * fN. For example, with fM
        /// 0.05 and fN 0, an error of 10 degrees adds 0.5 degrees to the running correction.
        /// </summary>
        public static double fM = 0.05;          //均值系数m
        /// <summary>
        /// Weight of the previous delta in the same update. At 0, each update depends only on the
        /// current error.
        /// </summary>
        public static double fN = 0;        //均值系数n
        public static string[] EyeDiagramSymbolNumber = new string[] { "1", "2", "3", "4" };
        public static string[] fmType = new string[] {"FSK or other","MSK GMSK"};
 
        //方法1 拿起始点方法
        public static int dealWithIQ(List<double> iPoint, List<double> qPoint,int symbol, List<double> iPointReduce,List<double> qPointReduce)
        {
            // Finds the sample offset within a symbol where the I/Q trace moves most, then
            // averages the middle part of each symbol from that offset into one point per symbol.
            // Both reduce lists are cleared first, so they hold only this call's points.
            iPointReduce.Clear();
            qPointReduce.Clear();

            // One bucket per sample position in a symbol. Each step from sample index-1 to index
            // adds its |dI| + |dQ| to bucket (index-1) % symbol. With symbol 10, the steps
            // starting at samples 0, 10, 20 all land in bucket 0.
            double[] width = new double[symbol];
            
            
            for (int index = 1; index < iPoint.Count; index++)
            {
               width[ (index - 1) % symbol] +=  Math.Abs(iPoint[index] - iPoint[index - 1]) + Math.Abs(qPoint[index] - qPoint[index - 1]);
            }
            // The bucket with the most movement marks the symbol boundary and becomes startIndex.
            // Strict > keeps the earliest bucket on ties.
            double longestDis = width[0];
            int startIndex = 0;
            for (int index = 1; index < symbol; index++)
            {
                if (width[index] > longestDis)
                {
                    longestDis = width[index];
                    startIndex = index;
                }
            }
            // The generic split skips the first third and averages the next leftCount samples.
            // With integer division, symbol 10 gives 3 and 4. When symbol is below 3, oneThird is
            // 0 and every sample of the symbol is averaged.
            int oneThird = symbol / 3;
            int leftCount = symbol -  oneThird*2;
            //简化
            if (symbol == 260)
            {
                oneThird = 87;
                leftCount = 87;
            }
            if (symbol == 160)
            {
                oneThird = 54;
                leftCount = 53;
            }
            if (symbol == 80)
            {
                oneThird = 27;
                leftCount = 27;
            }
            if (symbol == 40)
            {
                oneThird = 14;
                leftCount = 13;
            }
            if (symbol == 20)
            {
                oneThird = 7;
                leftCount = 7;
            }
            if (symbol == 10)
            {
                oneThird = 4;
                leftCount = 3;
            }
            else if (symbol == 9)
            {
                oneThird = 3;
                leftCount = 4;
            }
            else if (symbol == 8)
            {
                oneThird = 3;
                leftCount = 3;
            }
            else if (symbol == 7)
            {
                oneThird = 3;
                leftCount = 2;
            }
            else if (symbol == 6)
            {
                oneThird = 2;
                leftCount = 3;
            }
            else if (symbol == 5)
            {
                oneThird = 2;
                leftCount = 2;
            }
            else if (symbol == 4)
            {
                oneThird = 2;
                leftCount = 1;
            }

            // Steps one whole symbol at a time from startIndex.
            for (int index = startIndex; index < iPoint.Count; index += symbol)
            {
                // Drops a symbol unless index + symbol is still a valid index. oneThird +
                // leftCount never exceeds symbol in any branch, so the inner reads stay inside the
                // list.
                if (index + symbol > iPoint.Count - 1)
                {
                    break;
                }
                double iSum = 0;
                double qSum = 0;
                for (int index2 = 0; index2 < leftCount; index2++)
                {
                    iSum += iPoint[index + oneThird + index2];
                    qSum += qPoint[index + oneThird + index2];
                }
                // Example: symbol 10 and startIndex 2 make the first point the mean of samples 6,
                // 7 and 8 (offset 4, three samples).
                iPointReduce.Add(iSum / leftCount);
                qPointReduce.Add(qSum / leftCount);
            }

            return startIndex;
        }


        //跟方法1 拿起始点方法类似 先粗调I Q
        private static int findHead(Dictionary<int, double> peakPos,double avg)
        {
            // Picks the peak index used as the symbol head. It relies on the dictionary
            // enumerating keys in the ascending order in which getBasicParaByDigtal added them.
            int headPos = 0;
            List<double> peakPosList = new List<double>();
            // Peaks above five times the overall mean are left out, so a few huge transitions do
            // not inflate peakAvg.
            foreach (int index in peakPos.Keys)
            {
                if (peakPos[index] > avg * 5.0)
                {
                    continue;
                }
                peakPosList.Add(peakPos[index]);
            }
            // Enumerable.Average throws on an empty list, so at least one peak must be no larger
            // than avg * 5.
            double peakAvg = peakPosList.Average();

            double devInner = 0.11;
            bool undone = false;
            // Walks the peaks in order. A peak outside [0.89 * peakAvg, 2 * peakAvg] ends the
            // current run. An in-band peak starts a run, or moves the head if it is larger than
            // the current head. The first in-band peak that does not grow stops the search.
            // Example with peakAvg 10: peaks 5, 9, 12, 11 give the head at the peak of 12. If no
            // peak is in band, 0 is returned.
            foreach (int index in peakPos.Keys)
            {
                if (peakPos[index] > peakAvg * 2.0)
                {
                    undone = false;
                    continue;
                }
                else if (peakPos[index] < peakAvg * (1.0 - devInner))
                {
                    undone = false;
                    continue;
                }
                else if(undone)
				{
					if (peakPos[index] <= peakPos[headPos])
					{
						break;
					}
					headPos = index;
				}
				else
				{
					headPos = index;
					undone = true;
				}
					
            }
            return headPos;
        }

        //获取中心点
        //return:symbol起始点 字典 字典 雪崩噪声 计算圆规的中心点 
        public static Tuple<int, Dictionary<int, double>, Dictionary<int, double>, double, Tuple<double, double>> getBasicParaByDigtal(List<double> iPoint, List<double> qPoint, int symbol)
        {
            // Estimates, from raw samples, the parameters packed into the returned tuple.
            // Phase-step peaks locate symbol transitions and the head. The circle centre is
            // averaged from circumcentres of samples near the diagonals. The mean radius is
            // measured over one symbol from the head.
            Dictionary<int, double> angleDic = new Dictionary<int, double>();
            Dictionary<int, double> angleDicThreshold = new Dictionary<int, double>();
            
            List<double> phaseList = new List<double>(); 
            List<double> phaseDList = new List<double>(); 
            
            for (int index = 1; index < iPoint.Count; index++)
            {
                if (index >= 1)
                {
                    // (I_n*Q_{n-1} - I_{n-1}*Q_n) / (I_n*I_{n-1} + Q_n*Q_{n-1}) is the tangent of
                    // the angle from sample n back to sample n-1, i.e. the negative of the step's
                    // rotation. Entry k therefore comes from samples k and k+1.
                    phaseList.Add(((iPoint[index] * qPoint[index - 1] - iPoint[index - 1] * qPoint[index])) / (iPoint[index] * iPoint[index - 1] + qPoint[index] * qPoint[index - 1]));
                }

                if (phaseList.Count >= 2)
                {
                    // Absolute change between consecutive tangents, times 1000. Jumps stand out
                    // where the phase step itself changes sharply, i.e. at symbol transitions.
                    phaseDList.Add(Math.Abs(phaseList[phaseList.Count - 1] - phaseList[phaseList.Count - 2]) * 1000);
                }
                
            }
            double maxAngle = phaseDList.Max();
            double minAngle = phaseDList.Min();
            // The mean change is the baseline for both peak sets below.
            double angleThreshold = phaseDList.Average();
 
            int peakIndex;
            // Only strict local maxima count, and keys are added in ascending order. angleDic
            // holds peaks above the mean; angleDicThreshold holds peaks above five times the mean.
            for (peakIndex = 1; peakIndex < phaseDList.Count - 1; peakIndex++)
            {
                if (phaseDList[peakIndex] > phaseDList[peakIndex - 1] && phaseDList[peakIndex] > phaseDList[peakIndex + 1])
                {
                    if (phaseDList[peakIndex] > angleThreshold)
                    {
                        angleDic.Add(peakIndex, phaseDList[peakIndex]);
                    }

                    if (phaseDList[peakIndex] > angleThreshold * 5.0)
                    {
                        angleDicThreshold.Add(peakIndex, phaseDList[peakIndex]);
                    }
                }
            }

            // phaseDList entry k is built from samples k, k+1 and k+2, so adding 1 moves the
            // chosen peak onto the middle of those samples.
            int head = findHead(angleDic, angleThreshold) + 1;

            List<double> circleCenterIList = new List<double>();
            List<double> circleCenterQList = new List<double>();

            List<Tuple<double, double>> quadrantOne = new List<Tuple<double, double>>();
            List<Tuple<double, double>> quadrantTwo = new List<Tuple<double, double>>();
            List<Tuple<double, double>> quadrantThree = new List<Tuple<double, double>>();
            List<Tuple<double, double>> quadrantFour = new List<Tuple<double, double>>();

            double findPhaseRange = 3.0;
            double findPhaseOffset = 20;
            // Atan returns only -90 to 90 degrees, so the +45 band holds both first- and
            // third-quadrant samples and the -45 band holds fourth and second. The sign tests
            // separate them. Collection stops once every list has more than 20 points.
            for (int index = 0; index < iPoint.Count; index++)
            {
                double phase = (Math.Atan(qPoint[index] / iPoint[index])) * 180.0 / Math.PI;
                if (phase > 45.0 - findPhaseRange && phase < 45.0 + findPhaseRange)
                {
                    if (iPoint[index] > 0 && qPoint[index] > 0)
                    {
                        quadrantOne.Add(new Tuple<double, double>(iPoint[index], qPoint[index]));
                    }
                    else
                    {
                        quadrantThree.Add(new Tuple<double, double>(iPoint[index], qPoint[index]));
                    }
                }
                else if (phase > -45.0 - findPhaseRange && phase < -45.0 + findPhaseRange)
                {
                    if (iPoint[index] > 0 && qPoint[index] < 0)
                    {
                        quadrantFour.Add(new Tuple<double, double>(iPoint[index], qPoint[index]));
                    }
                    else
                    {
                        quadrantTwo.Add(new Tuple<double, double>(iPoint[index], qPoint[index]));
                    }
                }

                if (quadrantOne.Count > findPhaseOffset && quadrantTwo.Count > findPhaseOffset &&
                    quadrantThree.Count > findPhaseOffset && quadrantFour.Count > findPhaseOffset)
                    break;
            }
 
            // Every triple of one point from each of quadrants one, two and three yields a
            // circumcentre; quadrantFour only serves the stop test above. With 21 points per list
            // this makes 9261 centres.
            for (int quadrantOneIndex = 0; quadrantOneIndex < quadrantOne.Count; quadrantOneIndex++)
            {
                for (int quadrantTwoIndex = 0; quadrantTwoIndex < quadrantTwo.Count; quadrantTwoIndex++)
                {
                    for (int quadrantThreeIndex = 0; quadrantThreeIndex < quadrantThree.Count; quadrantThreeIndex++)
                    {
                        Tuple<double, double> circleCenter = getCircleCenter(quadrantOne[quadrantOneIndex].Item1,
                        quadrantOne[quadrantOneIndex].Item2, quadrantTwo[quadrantTwoIndex].Item1, quadrantTwo[quadrantTwoIndex].Item2,
                        quadrantThree[quadrantThreeIndex].Item1, quadrantThree[quadrantThreeIndex].Item2);
                        circleCenterIList.Add(circleCenter.Item1);
                        circleCenterQList.Add(circleCenter.Item2);
                    }
                }
            }

            // The centre stays at (0, 0) when any of the three lists is empty, because then no
            // triple exists.
            double circleCenterI = 0.0;
            double circleCenterQ = 0.0;
            if (circleCenterIList.Count > 0)
            {
                circleCenterI = circleCenterIList.Sum() / circleCenterIList.Count;
            }
            if (circleCenterQList.Count > 0)
            {
                circleCenterQ = circleCenterQList.Sum() / circleCenterQList.Count;
            }

            //求噪声
            List<double> listNoise = new List<double>();
            // Mean distance from the centre over the symbol starting at head. It becomes Item4,
            // which the callers use as the constellation radius. iPoint needs at least head +
            // symbol samples.
            for (int index = head; index < head + symbol; index++)
            {
                listNoise.Add(Math.Pow(((iPoint[index] - circleCenterI) * (iPoint[index] - circleCenterI) + (qPoint[index] - circleCenterQ) * (qPoint[index] - circleCenterQ)), 0.500));
            }
            double ave = listNoise.Sum() / listNoise.Count;

            // Tuple order: Item1 head, Item2 peaks above five times the mean, Item3 peaks above
            // the mean, Item4 mean radius, Item5 centre (I, Q).
            return new Tuple<int, Dictionary<int, double>, Dictionary<int, double>, double, Tuple<double, double>>(head, angleDicThreshold, angleDic, ave, new Tuple<double, double>(circleCenterI, circleCenterQ));
        }

        //方法2 拿key点的方法
        public static void dealWithIQByDigtal(Tuple<int, Dictionary<int, double>, Dictionary<int, double>, double, Tuple<double, double>> param,
            List<double> iPoint, List<double> qPoint, int symbol,List<double> iPointReduce,List<double> qPointReduce, 
            int pos,List<double> iPointNew, List<double> qPointNew,
            List<double> evmOfModule, List<double> evmOfPhase,List<double> fmValue,List<int> fmY, List<double> fmSpValue, int displayPoints, double clock, int combin, bool haveEvm, bool haveFm,  bool havePhaseTree,
            Dictionary<int, List<double>> phaseTree,int phaseTreeCount
            )
        {
            // Uses the getBasicParaByDigtal tuple to find the rotation that best aligns samples
            // with four axis points. It then rotates every sample from head onward, producing the
            // reduce lists, optional FM and phase-tree data, and one constellation point per
            // symbol at offset pos, until displayPoints symbols are collected.
            int head = param.Item1;
            Dictionary<int, double> angleDicThreshold = param.Item2;
            Dictionary<int, double> angleDic = param.Item3;
            double ave = param.Item4;
            double circleCenterI = param.Item5.Item1;
            double circleCenterQ = param.Item5.Item2;

            // All outputs are cleared, so each call replaces the previous results rather than
            // appending.
            iPointReduce.Clear();
            qPointReduce.Clear();
            iPointNew.Clear();
            qPointNew.Clear();
            evmOfModule.Clear();
            evmOfPhase.Clear();
            fmValue.Clear();
            fmY.Clear();
            fmSpValue.Clear();
            phaseTree.Clear();
            // Reference points on a circle of radius ave: p0 to p3 lie on the axes, p45 to p315 on
            // the diagonals.
            Tuple<double, double> p0 = new Tuple<double, double>(ave, 0.0);
            Tuple<double, double> p1 = new Tuple<double, double>(0, ave);
            Tuple<double, double> p2 = new Tuple<double, double>(-ave, 0.0);
            Tuple<double, double> p3 = new Tuple<double, double>(0, -ave);
            Tuple<double, double> p45 = new Tuple<double, double>(ave / Math.Sqrt(2.0), ave / Math.Sqrt(2.0));
            Tuple<double, double> p135 = new Tuple<double, double>(-ave / Math.Sqrt(2.0), ave / Math.Sqrt(2.0));
            Tuple<double, double> p225 = new Tuple<double, double>(-ave / Math.Sqrt(2.0), -ave / Math.Sqrt(2.0));
            Tuple<double, double> p315 = new Tuple<double, double>(ave / Math.Sqrt(2.0), -ave / Math.Sqrt(2.0));
            //计算相位
            Dictionary<double, double> dicPhaseMinDis = new Dictionary<double, double>();
            Dictionary<double, List<double>> dicPhasePointValue = new Dictionary<double, List<double>>();
            double phaseGap = 1;
            // Tries rotations from 0 to 89 degrees in 1-degree steps; the four axis points repeat
            // every 90 degrees, so this range covers every case. For each symbol start, the mean
            // squared distance to the nearest axis point is recorded.
            for (double tempPhaseOffset = 0.0; tempPhaseOffset < 90; tempPhaseOffset += phaseGap)
            {
                List<double> phaseMinDistance = new List<double>();
                for (int tempIndex = head; tempIndex < iPoint.Count; tempIndex += symbol)
                {
                    bool findKey = false;
                    foreach (int key in angleDic.Keys)
                    {
                        // angleDic keys ascend, so once a key passes this symbol no later key can
                        // fall inside it.
                        if (key >= tempIndex + symbol)
                        {
                            break;
                        }
                        if (key >= tempIndex && key < tempIndex + symbol)
                        {
                            findKey = true;
                            break;
                        }
                    }

                    // Symbols containing a transition peak are skipped, so only settled samples
                    // vote on the rotation.
                    if (findKey)
                    {
                        continue;
                    }
                    Tuple<double, double> shiftedPoint = getPhaseShift(iPoint[tempIndex] - circleCenterI, qPoint[tempIndex] - circleCenterQ,  tempPhaseOffset);
                    List<double> pointDisList = new List<double>();
                    pointDisList.Add(Math.Pow(getDistanceOfTwoPoints(shiftedPoint.Item1, shiftedPoint.Item2, p0.Item1, p0.Item2), 2));
                    pointDisList.Add(Math.Pow(getDistanceOfTwoPoints(shiftedPoint.Item1, shiftedPoint.Item2, p1.Item1, p1.Item2), 2));
                    pointDisList.Add(Math.Pow(getDistanceOfTwoPoints(shiftedPoint.Item1, shiftedPoint.Item2, p2.Item1, p2.Item2), 2));
                    pointDisList.Add(Math.Pow(getDistanceOfTwoPoints(shiftedPoint.Item1, shiftedPoint.Item2, p3.Item1, p3.Item2), 2));
                    phaseMinDistance.Add(pointDisList.Min());
                }
                dicPhasePointValue.Add(tempPhaseOffset, phaseMinDistance); 
                dicPhaseMinDis.Add(tempPhaseOffset, phaseMinDistance.Sum() / phaseMinDistance.Count);
            }

            // Keeps the offset with the smallest mean distance. Strict > keeps the earliest on
            // ties; for example, means 5.0, 4.2, 4.2 at 0, 1 and 2 degrees give 1 degree.
            double minDistance = 0;
            double bestPhaseOffset = 0;
            bool useBestPhaseOffset = false;
            foreach (double key in dicPhaseMinDis.Keys)
            {
                double phaseOffset = (double)key;
                if (!useBestPhaseOffset)
                {
                    minDistance = dicPhaseMinDis[phaseOffset];
                    bestPhaseOffset = phaseOffset;
                    useBestPhaseOffset = true;
                    continue;
                }
                if (minDistance > dicPhaseMinDis[phaseOffset])
                {
                    minDistance = dicPhaseMinDis[phaseOffset];
                    bestPhaseOffset = phaseOffset;
                }
            }

            //最佳角度
            List<Tuple<double, double>> featurePoints = new List<Tuple<double, double>>();
            featurePoints.Add(p45);
            featurePoints.Add(p135);
            featurePoints.Add(p225);
            featurePoints.Add(p315);

            List<double> symbolPhaseFre = new List<double>();
            List<double> phase = new List<double>();//反馈的相位
            List<double> index1 = new List<double>();
            List<double> index2 = new List<double>();
            int colect = 1;
            double tempPhase = 0;
   
            List<double> phaseList = new List<double>();
            // A phase-tree group closes after phaseTreeCount symbols' worth of samples.
            int patternCount = phaseTreeCount * symbol;//最多级多少个symbol算一组相位树
            for (int index = head; index < iPoint.Count; index++)
            {
                // The sample is centred and then rotated by minus bestPhaseOffset, the same
                // formula as getPhaseShift.
                double dePointI = (iPoint[index] - circleCenterI) * Math.Cos(bestPhaseOffset * Math.PI / 180.0) + (qPoint[index] - circleCenterQ) * Math.Sin(bestPhaseOffset * Math.PI / 180.0);
                double dePointQ = (qPoint[index] - circleCenterQ) * Math.Cos(bestPhaseOffset * Math.PI / 180.0) - (iPoint[index] - circleCenterI) * Math.Sin(bestPhaseOffset * Math.PI / 180.0);

                iPointReduce.Add(dePointI);
                qPointReduce.Add(dePointQ);

                if (havePhaseTree) //for相位树
                {
                    // Atan folds the phase into -90 to 90 degrees, so a crossing shows as a jump
                    // near 180. A jump above 120 degrees is added to index1, and index2 subtracts
                    // it. For example, phases 80, 85, -88 put -173 into index1, so the third
                    // unwrapped value is -88 + 173 = 85.
                    phase.Add(Math.Atan(dePointQ / dePointI) * 180 / Math.PI);
                    if (phase.Count > 1)
                    {
                        index1.Add(Math.Abs(phase[phase.Count - 1] - phase[phase.Count - 2]) > 120 ? phase[phase.Count - 1] - phase[phase.Count - 2] + index1[index1.Count - 1] : index1[index1.Count - 1]);
                    }
                    else
                    {
                        index1.Add(0);
                    }
                    index2.Add(phase[phase.Count - 1] - index1[index1.Count - 1]);
                    // The first sample of each group sets tempPhase, so every group starts at 0
                    // and holds phases relative to that sample.
                    if (phaseList.Count == 0)
                    {
                        phaseList.Add(0);
                        tempPhase = index2[index2.Count - 1];
                    }
                    else
                    {
                        phaseList.Add(index2[index2.Count - 1] - tempPhase);
                    }
                    // A full group is stored under keys 1, 2, and so on. A partial group left when
                    // the loop ends is not stored.
                    if (phaseList.Count >= patternCount)
                    {
                        phaseTree.Add(colect, phaseList);
                        colect++;
                        phaseList = new List<double>();
                    }
                }

                double tempFmValue = 0;
                if (haveFm) 
                {
                    // The phase-step tangent from above is used as the angle, scaled by the sample
                    // rate clock / combin and divided by 2π to give frequency. The minus sign
                    // undoes the reversed sign of the numerator.
                    tempFmValue = -(clock / combin) * ((iPoint[index] * qPoint[index - 1] - iPoint[index - 1] * qPoint[index])) / (iPoint[index] * iPoint[index - 1] + qPoint[index] * qPoint[index - 1]) / (2 * Math.PI);
                    fmValue.Add(tempFmValue);
                    fmY.Add(0);
                    // Only samples between 40% and 60% of the way through a symbol (offsets 4, 5
                    // and 6 when symbol is 10) are collected. Leaving that window pushes their
                    // mean into fmSpValue, giving one settled frequency per symbol.
                    if ((index - head) % symbol >= symbol * 0.4 && (index - head) % symbol <= symbol * 0.6)
                    {
                        symbolPhaseFre.Add(tempFmValue);
                    }
                    else
                    {
                        if (symbolPhaseFre.Count > 0)
                        {
                            fmSpValue.Add(symbolPhaseFre.Average());
                            symbolPhaseFre.Clear();
                        }
                    }
                }

                // Selects one sample per symbol at offset pos after head. C# % keeps the sign, so
                // samples before head + pos match only when the difference is a multiple of
                // symbol.
                if ((index - (head + pos)) % symbol == 0)
                {
                    iPointNew.Add(dePointI);
                    qPointNew.Add(dePointQ);
                    
                    if (haveEvm)
                    {
                        List<double> disList = new List<double>();
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p0.Item1, p0.Item2));
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p1.Item1, p1.Item2));
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p2.Item1, p2.Item2));
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p3.Item1, p3.Item2));
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p45.Item1, p45.Item2));
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p135.Item1, p135.Item2));
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p225.Item1, p225.Item2));
                        disList.Add(getDistanceOfTwoPoints(dePointI, dePointQ, p315.Item1, p315.Item2));
                        // Distance to the nearest of the eight reference points, as a percentage
                        // of the distance between the rotated point and (circleCenterI,
                        // circleCenterQ). For example, 0.1 over 2 gives 5.
                        evmOfModule.Add(disList.Min() * 100 / getDistanceOfTwoPoints(dePointI, dePointQ, circleCenterI, circleCenterQ));
                        // Signed angle to the nearest diagonal point; see getEvmOfPhase.
                        evmOfPhase.Add(getEvmOfPhase(dePointI, dePointQ, featurePoints));
                    }

                }
                // Stops after displayPoints symbol points, so the reduce, FM and phase-tree
                // outputs also end at that sample.
                if (iPointNew.Count >= displayPoints)
                {
                    break;
                }
            }
        }

        public static void getEyeLines(Tuple<int, Dictionary<int, double>, Dictionary<int, double>, double, Tuple<double, double>> param, int level,
            List<double> iPoint, List<double> qPoint,int symbol,int pos, int displayPoints,
            Dictionary<int, List<double>> iEyeDic, Dictionary<int, List<double>> qEyeDic,
            List<double> fmValue,List<double> fmSpValue, double clock)
        {
            // Cuts the samples from head into traces of 2 * level symbols. Each trace is centred
            // and rotated by the raw phase of its first sample, and the traces are stored under
            // keys 1, 2, and so on, up to displayPoints of them. fmValue and fmSpValue are not
            // cleared here, so each call appends to what the caller passed in.
            int head = param.Item1;
            Dictionary<int, double> angleDicThreshold = param.Item2;
            Dictionary<int, double> angleDic = param.Item3;
            double ave = param.Item4;
            double circleCenterI = param.Item5.Item1;
            double circleCenterQ = param.Item5.Item2;
            iEyeDic.Clear();
            qEyeDic.Clear();
            int count = 1;
            try
            {
                for (int index = head; index < iPoint.Count; index += symbol * level * 2)
                {
                    // This phase comes from the uncentred first sample through Atan, so it lies
                    // between -90 and 90 degrees.
                    double dePointPhase = (Math.Atan(qPoint[index] / iPoint[index])) * 180.0 / Math.PI;
                    List<double> iEyeList = new List<double>();
                    List<double> qEyeList = new List<double>();
                    for (int index1 = index; index1 < index + symbol*level*2; index1++)
                    {
                        double dePointI = (iPoint[index1] - circleCenterI) * Math.Cos(dePointPhase * Math.PI / 180.0) + (qPoint[index1] - circleCenterQ) * Math.Sin(dePointPhase * Math.PI / 180.0);
                        double dePointQ = (qPoint[index1] - circleCenterQ) * Math.Cos(dePointPhase * Math.PI / 180.0) - (iPoint[index1] - circleCenterI) * Math.Sin(dePointPhase * Math.PI / 180.0);
                        iEyeList.Add(dePointI);
                        qEyeList.Add(dePointQ);

                        // Same phase-step frequency as dealWithIQByDigtal, but with no minus sign
                        // and no division by combin.
                        double tempFmValue = clock * ((iPoint[index1] * qPoint[index1 - 1] - iPoint[index1 - 1] * qPoint[index1])) / (iPoint[index1] * iPoint[index1 - 1] + qPoint[index1] * qPoint[index1 - 1]) / (2 * Math.PI);
                        fmValue.Add(tempFmValue);
                        // One frequency per symbol, taken at offset pos after head.
                        if ((index1 - (head + pos)) % symbol == 0)
                        {
                            fmSpValue.Add(tempFmValue);
                        }
                    }
                    iEyeDic.Add(count, iEyeList);
                    qEyeDic.Add(count, qEyeList);
                    count++;
                    // At most displayPoints traces are stored.
                    if (count > displayPoints)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                

            }
        }

        //获取中心频率
        public static ulong getCenterFreq(double[] dataSeq, int start, int end, ulong centerFreq, ulong spanFreq)
        {
            // Returns the frequency of the strongest bin in [start, end], mapping bins linearly
            // across the span. For example, start 0, end 100, a peak at bin 75, centre 1000 MHz
            // and span 20 MHz give 0.75 * 20 + 990 = 1005 MHz.
            int freqPoint = 0;
            double maxPower = dataSeq[start];
            for (int i = start + 1; i <= end; i++)
            {
                if (dataSeq[i] > maxPower)
                {
                    freqPoint = i;
                    maxPower = dataSeq[i];
                }
            }
            // spanFreq / 2 is ulong integer division, and Convert.ToUInt64 rounds the double to
            // the nearest integer.
            return Convert.ToUInt64(Convert.ToDouble(freqPoint - start) / Convert.ToDouble(end - start) * spanFreq + (centerFreq - (spanFreq / 2)));
        }
        //获取频偏
        public static double getFreqOffset(double[] dataSeq, int start, int end, int decrease, int points, double clock)
        {
            // Searches only decrease bins either side of the middle bin, then converts the peak's
            // distance from the middle into Hz. For example, bins 0 to 1000, decrease 50, a peak
            // at 510, clock 1e6 and points 1001 give 1000 Hz per bin, so the result is 10000.
            int freqPoint = 0;
            int startPoint = (start + end) / 2 - decrease;
            int endPoint = (start + end) / 2 + decrease;
            double maxPower = dataSeq[startPoint];
            for (int i = startPoint; i <= endPoint; i++)
            {
                if (dataSeq[i] > maxPower)
                {
                    freqPoint = i;
                    maxPower = dataSeq[i];
                }
            }
            return clock / (points - 1) * (freqPoint - ((end - start) / 2 + start));
        }

        //获取相位 EVM计算 等用到的方法
        private static double getMiniPhaseError(double iPoint, double qPoint, double[,] phase, List<double> all_phase_error)
        {
            // When a list is given, it is refilled with I, Q and then every signed difference, in
            // table order.
            if (all_phase_error != null)
            {
                all_phase_error.Clear();
                all_phase_error.Add(iPoint);
                all_phase_error.Add(qPoint);
            }

            // The Atan angle is moved into 0 to 360 degrees by quadrant: add 360 in the fourth,
            // 180 in the second and third.
            double phi = (Math.Atan(qPoint / iPoint)) * 180.0 / Math.PI;
            double phioffset = 0;

            if (iPoint > 0 && qPoint < 0)
            {
                phioffset = 360.0;
            }
            else if (iPoint > 0 && qPoint > 0)
            {
                phioffset = 0;
            }
            else if (iPoint < 0 && qPoint > 0)
            {
                phioffset = 180.0;
            }
            else
            {
                phioffset = 180.0;
            }

            double delta = 0;
            double mini_delta = 0;

            // Compares against every table entry and keeps the signed difference of smallest
            // magnitude. A point at 100 degrees against {0, 90, 180, 270} gives 10.
            for (int x = 0; x <= phase.GetUpperBound(0); x++)
            {
                for (int y = 0; y <= phase.GetUpperBound(1); y++)
                {
                    delta = phi + phioffset - phase[x,y];
                    if (all_phase_error != null)
                    {
                        all_phase_error.Add(delta);
                    }
                    if (mini_delta == 0)
                    {
                        mini_delta = delta;
                    }
                    else if (Math.Abs(delta) < Math.Abs(mini_delta))
                    {
                        mini_delta = delta;
                    }
                }
            }
            return mini_delta;
        }

        //获取位相偏移量
        private static Tuple<double, double> getPhaseShift(double iPoint, double qPoint, double phase_error)
        {
            // Rotates the point by minus phase_error degrees. For example, (0, 1) shifted by 90
            // becomes (1, 0).
            return new Tuple<double, double>(iPoint * Math.Cos(phase_error * Math.PI / 180.0) + qPoint * Math.Sin(phase_error * Math.PI / 180.0),
                 qPoint * Math.Cos(phase_error * Math.PI / 180.0) - iPoint * Math.Sin(phase_error * Math.PI / 180.0));
        }
        //根据偏差角则判断是否已经调整好
        private static bool comparePhaseError(List<double> phase_error, int aveCount, double error)
        {
            // True only when exactly aveCount errors are present and their spread (max minus min)
            // is within error. For example, {1.0, 1.4} with error 0.5 passes.
            if (phase_error.Count != aveCount)
            {
                return false;
            }
            double maxPhaseError = phase_error.Max();
            double minPhaseError = phase_error.Min();
            if (maxPhaseError - minPhaseError > error)
            {
                return false;
            }

            return true;
        }

        //解调相位
        public static void dealPhase(List<double> iPoint, List<double> qPoint, double[,] phase,double comparePhase,
                 int offsetCount, int abandonCount, int displayPoint,
                 List<double> iPointPhase,List<double> qPointPhase,
                 List<double> phase_error,List<double> phase_error_average,
                 Dictionary<int, List<double>> dicPhaseError, Dictionary<int, Tuple<double, double, double, double>> dicOffset,
                 List<Tuple<int, int, double, double>> relation
            )
        {
            // Phase tracker driven by a 2-D table of reference angles. The first offsetCount
            // samples learn an I/Q offset by pairing points about 180 degrees apart. Each later
            // sample has that offset removed and is rotated by the running correction, and its
            // nearest-table error updates the correction. displayPoint points are output after
            // abandonCount - 1 are discarded.
            iPointPhase.Clear();
            qPointPhase.Clear();
            phase_error.Clear();
            phase_error_average.Clear();
            dicPhaseError.Clear();
            dicOffset.Clear();
            relation.Clear();
            double phaseOffsetI = 0;
            double phaseOffsetQ = 0;
            double phase_error_delta = 0;
            double phase_error_delta_old = 0;
            List<double> A = new List<double>();
            List<double> A2 = new List<double>();

            List<double> offsetI = new List<double>();
            List<double> offsetQ = new List<double>();
            int dis = 0;
            // Integer arithmetic: the 360 divisions happen before conversion to double. With 4
            // entries this gives 30 degrees; with 7, 51 / 3 = 17.
            double comparePhaseInner = 360 / ((phase.GetUpperBound(0) + 1) * (phase.GetUpperBound(1) + 1)) / 3;
            //求相位角偏移
            for (int index = 0; index < displayPoint + offsetCount + abandonCount - 1; index++)
            {
                if (index < offsetCount)
                {
                    // The sample angle in 0 to 360 goes into A, and its opposite (plus 180,
                    // wrapped once) into A2. These feed the pairing at index == offsetCount.
                    double deg = (Math.Atan(qPoint[index] / iPoint[index])) * 180.0 / Math.PI;
                    if (iPoint[index] > 0 && qPoint[index] < 0)
                    {
                        deg = deg + 360.0;
                    }
                    else if (iPoint[index] > 0 && qPoint[index] > 0)
                    {
                        deg = deg + 0.0;
                    }
                    else if (iPoint[index] < 0 && qPoint[index] > 0)
                    {
                        deg = deg + 180.0;
                    }
                    else
                    {
                        deg = deg + 180.0;
                    }
                    A.Add(deg);
                    deg = deg + 180.0;
                    if (deg > 360.0)
                    {
                        deg = deg - 360.0;
                    }
                    A2.Add(deg);
                    dicOffset.Add(index, new Tuple<double, double, double, double>(iPoint[index], qPoint[index], A[A.Count - 1], A2[A2.Count - 1]));
                }
                else
                {
                    // Runs once, on the first sample after learning. Each opposite angle A2[i] is
                    // paired with the first unused A[j] within comparePhaseInner, and the midpoint
                    // of the two samples is kept. For example, (1.2, 0.1) at 4.8 degrees and
                    // (-0.8, 0.1) at 172.9 degrees pair (184.8 vs 172.9) with midpoint (0.2, 0.1).
                    if (index == offsetCount)
                    {
                        List<int> disMatchCheck = new List<int>();

                        for (int index1 = 0; index1 < A2.Count; index1++)
                        {
                            bool findMatch = false;
                            int findIndex2 = 0;
                            for (int index2 = 0; index2 < A.Count; index2++)
                            {
                                // disMatchCheck keeps each j from pairing twice. The relation
                                // entries record 1-based j, i and the midpoint.
                                if (disMatchCheck.Contains(index2))
                                {
                                    continue;
                                }
                                else
                                {
                                    if (Math.Abs(A2[index1] - A[index2]) < comparePhaseInner)
                                    {
                                        offsetI.Add((iPoint[index1] + iPoint[index2]) / 2);
                                        offsetQ.Add((qPoint[index1] + qPoint[index2]) / 2);
                                        findMatch = true;
                                        findIndex2 = index2;
                                        relation.Add(new Tuple<int, int, double, double>(index2 + 1, index1 + 1, offsetI[offsetI.Count - 1], offsetQ[offsetQ.Count - 1]));//反馈的点
                                        break;
                                    }
                                }
                            }
                            if (findMatch)
                            {
                                disMatchCheck.Add(findIndex2);
                            }
                        }

                        // The offset is the mean of all midpoints, and stays 0 if nothing paired.
                        if (offsetI.Count > 0)
                        {
                            phaseOffsetI = offsetI.Sum() / offsetI.Count;
                        }
                        if (offsetQ.Count > 0)
                        {
                            phaseOffsetQ = offsetQ.Sum() / offsetQ.Count;
                        }
                    }


                    // Only samples with dis >= abandonCount are output. With abandonCount 3, the
                    // first two corrected samples are dropped.
                    dis++;
                    // Records the correction applied to this sample, before it is updated below.
                    phase_error_average.Add(phase_error_delta_old);
                    Tuple<double, double> phaseShift = getPhaseShift(iPoint[index] - phaseOffsetI, qPoint[index] - phaseOffsetQ, phase_error_delta_old);
                    if (dis >= abandonCount)
                    {
                        iPointPhase.Add(phaseShift.Item1);
                        qPointPhase.Add(phaseShift.Item2);
                    }
                    double phase_error_mini = getMiniPhaseError(phaseShift.Item1, phaseShift.Item2, phase, null);
                    // The first non-zero error seeds delta directly; later errors go through the
                    // fold and the fM/fN filter.
                    if (phase_error_delta == 0)
                    {
                        phase_error_delta = phase_error_mini;
                    }
                    else
                    {
                        // An error beyond comparePhaseInner is moved by one comparePhase step
                        // toward zero. For example, with comparePhase 90 and comparePhaseInner 30,
                        // an error of 50 becomes -40.
                        if (Math.Abs(phase_error_mini) > comparePhaseInner)
                        {
                            if (phase_error_mini > 0)
                            {
                                phase_error_mini = phase_error_mini - comparePhase;
                            }
                            else if (phase_error_mini < 0)
                            {
                                phase_error_mini = phase_error_mini + comparePhase;
                            }

                        }
                        phase_error_delta = phase_error_mini * fM + phase_error_delta * fN;
                    }

                    phase_error.Add(phase_error_mini);
                    // The correction accumulates delta and is scaled by factor; see the static
                    // fields.
                    phase_error_delta_old = (phase_error_delta_old + phase_error_delta) * factor;
                }

            }
        }

        //*********下面方法要在画constellation的点之前改变
        //获取相位 EVM计算 等用到的方法
        private static double getMiniPhaseError(double iPoint, double qPoint, List<double> featureValue)
        {
            // Same 0 to 360 angle mapping as the table overload, compared against a flat list of
            // angles.
            double phi = (Math.Atan(qPoint / iPoint)) * 180.0 / Math.PI;
            double phioffset = 0;

            if (iPoint > 0 && qPoint < 0)
            {
                phioffset = 360.0;
            }
            else if (iPoint > 0 && qPoint > 0)
            {
                phioffset = 0;
            }
            else if (iPoint < 0 && qPoint > 0)
            {
                phioffset = 180.0;
            }
            else
            {
                phioffset = 180.0;
            }

            double delta = 0;
            double mini_delta = 0;

            for (int x = 0; x < featureValue.Count; x++)
            {
                delta = phi + phioffset - featureValue[x];

                // An entry of 0 is also tried as 360, so a point at 350 degrees gives -10 instead
                // of 350.
                if (featureValue[x] == 0 && Math.Abs(delta) > Math.Abs(phi + phioffset - 360))
                {
                    delta = phi + phioffset - 360.0;
                }

                if (mini_delta == 0)
                {
                    mini_delta = delta;
                }
                else if (Math.Abs(delta) < Math.Abs(mini_delta))
                {
                    mini_delta = delta;
                }
            }
            return mini_delta;
        }

        private static double getEvmOfPhase(double iPoint, double qPoint, List<Tuple<double, double>> featurePoints)
        {
            // Both the point and the references pass through Atan, so 45 and 225 degrees read the
            // same, as do 135 and 315. A point at 230 degrees therefore yields 5 against the
            // 45-degree references. The signed difference of smallest magnitude is returned.
            double mini_delta = 0;
            bool useFirst = false;
            double phi = (Math.Atan(qPoint / iPoint)) * 180.0 / Math.PI;
            double theta;
            double delta;
            foreach (Tuple<double, double> pts in featurePoints)
            {
                theta = (Math.Atan(pts.Item2 / pts.Item1)) * 180.0 / Math.PI;
                delta = phi - theta;
                if (!useFirst)
                {
                    useFirst = true;
                    mini_delta = delta;
                }
                else if (Math.Abs(delta) < Math.Abs(mini_delta))
                {
                    mini_delta = delta;
                }
            }
            return mini_delta;
        }
        
        /// <summary>
        /// Pattern-driven tracker. The first offsetCount samples set two scale factors and an I/Q
        /// offset found by clustering and circle fitting. The whole list is then scaled, offset and
        /// rotated by a running correction until displayPoint points pass the energy gate and the
        /// abandonCount skip. Returns (index of first output sample, total scale fact1 * fact2,
        /// offset I, offset Q, the correction per output point).
        /// </summary>
        public static Tuple<int, double, double, double,List<double>> dealPhase(List<double> iPoint, List<double> qPoint, List<double> featureValue, List<Tuple<double, double>> featurePoints,
            double comparePhase, double k1, double k2,double k3,
            int offsetCount, int abandonCount, int displayPoint,
            List<double> iPointNew, List<double> qPointNew, bool saveData,//输出点 是否保存解调的tmp文件
            List<double> evmOfModule, List<double> evmOfPhase
            )
        {
            iPointNew.Clear();
            qPointNew.Clear();
            evmOfModule.Clear();
            evmOfPhase.Clear();
            double phaseOffsetI = 0;
            double phaseOffsetQ = 0;
            double phase_error_delta = 0;
            double phase_error_delta_old = 0;
            List<double> module0 = new List<double>();
            List<double> amplify_I0 = new List<double>();
            List<double> amplify_Q0 = new List<double>();
            List<double> amplifyD1 = new List<double>();
            List<double> C1 = new List<double>();
            List<double> fact2List = new List<double>();

            List<double> cal_I = new List<double>();
            List<double> cal_Q = new List<double>();
            List<double> PhaseError = new List<double>();
            List<double> OldPhaseError = new List<double>();
            List<double> phaseOfPoints = new List<double>();
            int offsetStart = 0;
            bool firstValid = false;
            // Energy gate, in units of the scaled magnitude. For example, k1 = 1 and k2 = 1 give
            // 0.98; with k2 = 0 every non-zero sample passes.
            double energyThreshold = k2 != 0 ? (1.25 * k1 + 0.71 * k2) / 2 : 0;
            int firstPointIndex = 0;
            bool firstPointFound = false;

            List<double> avgModuleValue = new List<double>();
            Dictionary<int, List<Tuple<double, double>>> offsetI_Q = new Dictionary<int, List<Tuple<double, double>>>();
            for (int index = 0; index < offsetCount; index++)
            {
                module0.Add(Math.Pow(iPoint[index] * iPoint[index] + qPoint[index] * qPoint[index], 0.5));
            }
            double maxModule = module0.Max();
            // fact1 brings the strongest learning sample to magnitude k1.
            double fact1 = k1 / maxModule;
            double addIQ = 0;
            double count = 0;
            List<int> matchOffset = new List<int>();
            // Samples above the gate are kept, and fact2 rescales their mean to k1. For example,
            // scaled magnitudes {1.0, 0.8, 0.1} with gate 0.5 give a mean of 0.9 and fact2 1.111.
            for (int index = 0; index < offsetCount; index++)
            {
                double tempModule = module0[index] * fact1;
                if (tempModule > energyThreshold)
                {
                    matchOffset.Add(index);
                    amplifyD1.Add(tempModule);
                    addIQ+=tempModule;
                    count++;
                }
                else
                {
                    amplifyD1.Add(0);
                }
                
            }
            double fact2 = k1 / (addIQ / count);

            // Kept samples are clustered greedily: each joins the first cluster whose current mean
            // is within k3, or else starts a new cluster. New keys are Count + 1, so keys run 1,
            // 2, 3, and so on without gaps.
            for (int index = 0; index < offsetCount; index++)
            {
                double tempModule =  amplifyD1[index] * fact2;
                C1.Add(tempModule);
                if (tempModule != 0)
                {
                    double I_temp = iPoint[index] * fact1 * fact2;
                    double Q_temp = qPoint[index] * fact1 * fact2;
                    amplify_I0.Add(I_temp);
                    amplify_Q0.Add(Q_temp);
                    if (matchOffset.Contains(index))
                    {
                        Tuple<double,double> pts0 = new Tuple<double,double>(I_temp, Q_temp);
                        if (offsetI_Q.Count == 0)
                        {
                            List<Tuple<double, double>> lstPts = new List<Tuple<double, double>>();
                            lstPts.Add(pts0);
                            offsetI_Q.Add(1,lstPts);
                        }
                        else
                        {
                            bool match = false;
                            foreach (int key in offsetI_Q.Keys)
                            {
                                Tuple<double, double> pts1 = getAverageValue(offsetI_Q[key]);
                                double dis = getDistanceOfTwoPoints(I_temp, Q_temp, pts1.Item1, pts1.Item2);
                                if (dis < k3)
                                {
                                    offsetI_Q[key].Add(pts0);
                                    match = true;
                                    break;
                                }
                            }
                            if (!match)
                            {
                                List<Tuple<double, double>> lstPts = new List<Tuple<double, double>>();
                                lstPts.Add(pts0);
                                offsetI_Q.Add(offsetI_Q.Keys.Count + 1, lstPts);
                            }
                        }
                    }
                }else{
                        amplify_I0.Add(0);
                        amplify_Q0.Add(0);
                    }

            }

            //求偏移 得到 phaseOffsetI,phaseOffsetQ
            List<double> offsetList0 = new List<double>();
            List<double> offsetList1 = new List<double>();
            // With three or more clusters, the circumcentre of every triple of cluster means is
            // averaged (4 clusters give 4 triples). With fewer, the midpoint of clusters 1 and 2
            // is used, so at least two clusters must exist, or the dictionary indexer throws.
            if (offsetI_Q.Keys.Count >= 3)
            {
                for (int key0 = 1; key0 <= offsetI_Q.Keys.Count - 2; key0++)
                {
                    for (int key1 = key0 + 1; key1 <= offsetI_Q.Keys.Count - 1; key1++)
                    {
                        for (int key2 = key1 + 1; key2 <= offsetI_Q.Keys.Count; key2++)
                        {
                            Tuple<double, double> pts0 = getAverageValue(offsetI_Q[key0]);
                            Tuple<double, double> pts1 = getAverageValue(offsetI_Q[key1]);
                            Tuple<double, double> pts2 = getAverageValue(offsetI_Q[key2]);
                            Tuple<double, double> pts = getCircleCenter(pts0.Item1, pts0.Item2, pts1.Item1, pts1.Item2, pts2.Item1, pts2.Item2);
                            offsetList0.Add(pts.Item1);
                            offsetList1.Add(pts.Item2);
                        }
                    }
                }
            }
            else
            {
                Tuple<double, double> pts0 = getAverageValue(offsetI_Q[1]);
                Tuple<double, double> pts1 = getAverageValue(offsetI_Q[2]);
                offsetList0.Add((pts0.Item1 + pts1.Item1) / 2); offsetList1.Add((pts0.Item2 + pts1.Item2) / 2);
            }
            if (offsetList0.Count > 0)
            {
                phaseOffsetI = offsetList0.Sum() / offsetList0.Count;
            }
            if (offsetList1.Count > 0)
            {
                phaseOffsetQ = offsetList1.Sum() / offsetList1.Count;
            }

            // The learning-stage lists are written out before module0, amplifyD1 and the amplify
            // lists are cleared and refilled per sample below. C1 is not cleared.
            saveToFile0(saveData, iPoint, qPoint, module0, fact1, fact2, amplifyD1, C1, amplify_I0, amplify_Q0);
            module0.Clear();
            amplifyD1.Clear();
            amplify_I0.Clear();
            amplify_Q0.Clear();

            //以下是正式相位计算方法
            for (int index = 0; index < iPoint.Count; index++)
            {
                // Per sample: cal_I gets the correction applied, cal_Q the rotated I, PhaseError
                // the rotated Q, and OldPhaseError the raw nearest-angle error.
                module0.Add(Math.Pow(iPoint[index] * iPoint[index] + qPoint[index] * qPoint[index], 0.5));
                fact2List.Add(module0[module0.Count - 1] * fact1 * fact2);
                amplify_I0.Add(iPoint[index] * fact1 * fact2 - phaseOffsetI);
                amplify_Q0.Add(qPoint[index] * fact1 * fact2 - phaseOffsetQ);
                cal_I.Add(phase_error_delta_old);
                Tuple<double, double> shifts = getPhaseShift(amplify_I0[amplify_I0.Count - 1], amplify_Q0[amplify_Q0.Count - 1], phase_error_delta_old);
                cal_Q.Add(shifts.Item1);
                PhaseError.Add(shifts.Item2);
                double mini_delta = getMiniPhaseError(shifts.Item1, shifts.Item2, featureValue);
                OldPhaseError.Add(mini_delta);

                // Nothing is output until the first sample passes the gate. fact2List = module *
                // fact1 * fact2 is compared with gate * fact2, the same test as module * fact1 >
                // gate in the learning stage. That sample's error seeds delta.
                if (!firstValid)
                {
                    if (fact2List[fact2List.Count - 1] > energyThreshold * fact2)//能量达到一定程度才开始
                    {
                        firstValid = true;
                        phase_error_delta = mini_delta;
                        avgModuleValue.Add(phase_error_delta);
                        phase_error_delta_old = (phase_error_delta_old + phase_error_delta) * factor;
                        offsetStart++;
                    }
                    else
                    {
                        avgModuleValue.Add(0);
                    }
                    continue;
                }

                // offsetStart counts from the first valid sample as 1. With abandonCount 2, output
                // starts with the third sample from it.
                offsetStart++;
                if (offsetStart > abandonCount)
                {
                    iPointNew.Add(shifts.Item1);
                    qPointNew.Add(shifts.Item2);
                    // Distance to the nearest feature point, as a percentage of the distance from
                    // the shifted point to (phaseOffsetI, phaseOffsetQ).
                    evmOfModule.Add(getMinDistance(shifts.Item1, shifts.Item2, featurePoints) * 100 / getDistanceOfTwoPoints(shifts.Item1,shifts.Item2,phaseOffsetI,phaseOffsetQ));
                    evmOfPhase.Add(getEvmOfPhase(shifts.Item1, shifts.Item2, featurePoints));
                    phaseOfPoints.Add(phase_error_delta_old);
                    if (!firstPointFound)
                    {
                        firstPointFound = true;
                        firstPointIndex = index;
                    }
                }
                
                // Integer division as in the other overload: 4 angles give 30 degrees, 8 give 15.
                double comparePhaseInner = 360 / featureValue.Count / 3;

                //半波问题修复
                if (Math.Abs(mini_delta) > comparePhaseInner)
                {
                    if (mini_delta > 0)
                    {
                        mini_delta = mini_delta - comparePhase;
                    }
                    else {
                        mini_delta = mini_delta + comparePhase;
                    }

                }

                // Below the gate, delta is reset to 0, so with factor 1 the correction holds
                // steady instead of following noise.
                if (fact2List[fact2List.Count - 1] > energyThreshold * fact2)//能量达到一定程度才开始
                {
                    phase_error_delta = mini_delta * fM + phase_error_delta * fN;
                }
                else
                {
                    phase_error_delta = 0;
                }
                avgModuleValue.Add(phase_error_delta);
                phase_error_delta_old = (phase_error_delta_old + phase_error_delta) * factor;

                //点数够了就退出
                if (iPointNew.Count >= displayPoint)
                {
                    break;
                }

            }
            // Each row is one processed sample; every list passed here has one entry per loop pass
            // up to the break.
            saveToFile1(saveData, iPoint, qPoint, module0, fact1, fact2, fact2List, C1, amplify_I0, amplify_Q0, cal_I, cal_Q, PhaseError, avgModuleValue, OldPhaseError,
                evmOfModule, evmOfPhase);
            return new Tuple<int, double, double, double,List<double>>(firstPointIndex, fact1 * fact2, phaseOffsetI, phaseOffsetQ, phaseOfPoints);
        }

        private static void saveToFile0(bool saveData, 
            List<double> iPoint, List<double> qPoint,
            List<double> module0, double fact1, double fact2,
            List<double> module1,
            List<double> fvModule, List<double> fvI, List<double> fvQ)
        {
            // Runs only when saveData is set. new StreamWriter replaces any earlier file. There is
            // one row per learning sample (fvModule is C1).
            if (saveData)
            {
                StreamWriter myFile0 = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/IQout_new0.txt");
                myFile0.WriteLine("I,Q,Modul0,fact1,Module1,fact2,FV_Module,FV_I,FV_Q");
                for (int i = 0; i < fvModule.Count; i++)
                {
                    myFile0.WriteLine(iPoint[i] + "," + qPoint[i] + "," +
                        module0[i] + "," + fact1 + "," + module1[i] + "," + fact2 + "," +
                        fvModule[i] + "," + fvI[i] + "," + fvQ[i]);
                }
                myFile0.Close();
            }
        }

        private static void saveToFile1(bool saveData,
            List<double> iPoint, List<double> qPoint,
            List<double> module0, double fact1, double fact2,
            List<double> module1,
            List<double> fvModule, List<double> fvI, List<double> fvQ,
            List<double> phaseError, List<double> newI, List<double> newQ, 
            List<double> lastPhaseError, List<double> minRealValueList,
            List<double> evmOfModule, List<double> evmOfPhase
        )
        {
            if (saveData)
            {
                StreamWriter myFile1 = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/IQout_new1.txt");
                myFile1.WriteLine("I,Q,Modul0,fact12,Module1,I_CAL,Q_CAL,PhaseError,newI,newQ,lastPhaseError,minRealValue,evmOfModule,evmOfPhase");
                for (int i = 0; i < module0.Count; i++)
                {
                    myFile1.WriteLine(iPoint[i] + "," + qPoint[i] + "," +
                        module0[i] + "," + fact1 * fact2 + "," + module1[i] + "," + fvI[i] + "," +
                        fvQ[i] + "," + phaseError[i] + "," + newI[i] + "," + newQ[i] + "," +
                        lastPhaseError[i] + "," + minRealValueList[i] + ",");
                }
                myFile1.Close();
            }
        }

        //频偏

        public static void dealFreqOffest(List<double> iPoint, List<double> qPoint, double clock, double freqOffset)
        {
            // Multiplies sample n in place by e^{j·2π·freqOffset·n/clock}, shifting the whole
            // signal up by freqOffset. For example, 1000 Hz at clock 1e6 adds 0.36 degrees per
            // sample, a full turn every 1000 samples.
            for (int index = 0; index < iPoint.Count; index++)
            {
                double I_temp = Math.Cos(2 * Math.PI * freqOffset * index / clock);
                double Q_temp = Math.Sin(2 * Math.PI * freqOffset * index / clock);
                double O_tempI = iPoint[index] * I_temp - qPoint[index] * Q_temp;
                double O_tempQ = iPoint[index] * Q_temp + qPoint[index] * I_temp;
                iPoint[index] = O_tempI;
                qPoint[index] = O_tempQ;
            }
        }

        private static double getDistanceOfTwoPoints(double x1, double y1, double x2, double y2)
        {
            return Math.Pow((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2), 0.5);
        }

        //求点到一些点中的最小距离
        private static double getMinDistance(double x, double y, List<Tuple<double, double>> points)
        {
            // Returns 0 for an empty list; otherwise the smallest Euclidean distance.
            double minDitance = 0;
            bool useFirst = false;

            foreach (Tuple<double, double> tmp in points)
            {
                double distance = getDistanceOfTwoPoints(x, y, tmp.Item1, tmp.Item2);
                if (!useFirst)
                {
                    useFirst = true;
                    minDitance = distance;
                }
                else
                {
                    minDitance = Math.Min(minDitance, distance);
                }
            }
            return minDitance;
        }

        private static Tuple<double, double> getCircleCenter(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            // Circumcentre of three points. For example, (1, 0), (0, 1), (-1, 0) give (0, 0).
            // Collinear points make the denominators 0, so the result is infinite or NaN.
            double circleCenterX = (((y2 - y1) * (y3 * y3 - y1 * y1 + x3 * x3 - x1 * x1) +
                (y1 - y3) * (y2 * y2 - y1 * y1 + x2 * x2 - x1 * x1)) / (2 * (x3 - x1) * (y2 - y1) - 2 * (x2 - x1) * (y3 - y1)));
            double circleCenterY = (((x2 - x1) * (x3 * x3 - x1 * x1 + y3 * y3 - y1 * y1) +
                (x1 - x3) * (x2 * x2 - x1 * x1 + y2 * y2 - y1 * y1)) / (2 * (y3 - y1) * (x2 - x1) - 2 * (y2 - y1) * (x3 - x1)));

            return new Tuple<double, double>(circleCenterX, circleCenterY);
        }

        private static Tuple<double, double> getAverageValue(List<Tuple<double, double>> points)
        {
            // Component-wise mean; an empty list gives NaN from 0 / 0.
            double x = 0;
            double y = 0;
            foreach (Tuple<double, double> v in points)
            {
                x += v.Item1;
                y += v.Item2;
            }
            return new Tuple<double, double>(x / points.Count, y / points.Count);
        }




        public static Tuple<double, double, double, int, List<double>, double, int, Tuple<List<Tuple<double, double>>,int>> LoadPatternFile(string filePath)
        {
            Dictionary<string, double> iDic = new Dictionary<string, double>();
            Dictionary<string, double> qDic = new Dictionary<string, double>();
            StreamReader streamReader = new StreamReader(filePath);
            string str;
            string[] arr;
            try
            {
                do
                {
                    str = streamReader.ReadLine();
                    if (str.Contains("Pattern"))
                    {
                        arr = str.Split(new char[] { ',' });
                        if (arr.Length == 2)
                        {
                            if (arr[0].Contains("PatternI"))
                            {
                                iDic.Add(arr[0].Replace("I", ""), Convert.ToDouble(arr[1]));
                            }
                            if (arr[0].Contains("PatternQ"))
                            {
                                qDic.Add(arr[0].Replace("Q", ""), Convert.ToDouble(arr[1]));
                            }
                        }
                    }
                } while (!streamReader.EndOfStream);
            }
            catch
            {
                ;
            }
            streamReader.Close();

            double maxModulePower = 0;//规整的幅度数值
            double euqal = 0;//合成信号 频偏
            double gear = 0;//合成信号 分度
            int minPoints = 0;//单个点最少几个采样点
            int minPos = 0;//学习点数上限

            Dictionary<int, List<double>> dicPhase = new Dictionary<int, List<double>>();
            Dictionary<int, List<Tuple<double, double>>> dicPts = new Dictionary<int, List<Tuple<double, double>>>();
            double tempPhase;
            double power;
            List<double> phaseList;
            List<Tuple<double, double>> ptsList;
            // For each pattern point, computes its phase in 0 to 360 and groups it by the floor of
            // its squared magnitude. For example, (3, 4) has power 25, phase 53.13 and ring 25;
            // on-axis points such as (0, 2) get exact angles like 90.
            foreach (string str0 in iDic.Keys)
            {
                tempPhase = 0;
                if (iDic[str0] == 0)
                {
                    if (qDic[str0] > 0)
                    {
                        tempPhase = 90;
                    }
                    else {
                        tempPhase = 270;
                    }
                }
                else if (qDic[str0] == 0)
                {
                    if (iDic[str0] > 0)
                    {
                        tempPhase = 0;
                    }
                    else
                    {
                        tempPhase = 180;
                    }
                }
                else
                {
                    tempPhase = (Math.Atan(qDic[str0] / iDic[str0]) * 180.0 / Math.PI);
                    if (iDic[str0] > 0 && qDic[str0] < 0)
                    {
                        tempPhase += 360.0;
                    }
                    else if (iDic[str0] > 0 && qDic[str0] > 0)
                    {
                        tempPhase += 0.0;
                    }
                    else if (iDic[str0] < 0 && qDic[str0] > 0)
                    {
                        tempPhase += 180.0;
                    }
                    else
                    {
                        tempPhase += 180.0;
                    }
                }

                power = qDic[str0] * qDic[str0] + iDic[str0] * iDic[str0];
                maxModulePower = Math.Max(maxModulePower, power);
                phaseList = new List<double>();
                if (dicPhase.ContainsKey(Convert.ToInt32(Math.Floor(power))))
                {
                    phaseList = dicPhase[Convert.ToInt32(Math.Floor(power))];
                }
                phaseList.Add(tempPhase);
                if (dicPhase.ContainsKey(Convert.ToInt32(Math.Floor(power))))
                {
                    dicPhase[Convert.ToInt32(Math.Floor(power))] = phaseList;
                }
                else {
                    dicPhase.Add(Convert.ToInt32(Math.Floor(power)), phaseList);
                }
                
                ptsList = new List<Tuple<double, double>>();
                if (dicPts.ContainsKey(Convert.ToInt32(Math.Floor(power))))
                {
                    ptsList = dicPts[Convert.ToInt32(Math.Floor(power))];
                }
                ptsList.Add(new Tuple<double, double>(iDic[str0], qDic[str0]));
                if (dicPts.ContainsKey(Convert.ToInt32(Math.Floor(power))))
                {
                    dicPts[Convert.ToInt32(Math.Floor(power))] = ptsList;
                }
                else
                {
                    dicPts.Add(Convert.ToInt32(Math.Floor(power)), ptsList);
                }
               
            }

            // All points, ring by ring, in the order the rings were first seen.
            List<Tuple<double, double>> ptsListAll = new List<Tuple<double,double>>();
            foreach (int key in dicPts.Keys)
            {
                foreach (Tuple<double, double> pts in dicPts[key])
                {
                    ptsListAll.Add(pts);
                }
            }
            

            // euqal is the square root of the largest ring key below the maximum. Rings 2 and 18
            // give 1.414; a single ring leaves it at 0.
            int[] keys = dicPhase.Keys.ToArray();
            if (keys.Length >= 2)
            {
                int mkey = 0;
                foreach (int key in keys)
                {
                    if (key != keys.Max())
                    {
                        mkey = Math.Max(mkey, key);
                    }
                }
                euqal = Math.Sqrt(mkey);
            }

            // Phases on the outermost ring. This is the same list object that is in dicPhase, so
            // the Sort below reorders it there too.
            List<double> maxKeyList = dicPhase[keys.Max()];

            //更精确的找到gear*************************************

            Dictionary<double, Tuple<double, double>> angleDic = new Dictionary<double, Tuple<double, double>>();
            int pCount = 0;
            foreach (double angle in maxKeyList)
            {
                Tuple<double, double> pts1 = dicPts[keys.Max()][pCount++];
                angleDic.Add(angle, pts1);
            }

            maxKeyList.Sort();

            double mindelta = 0;
            double tempDis = 0;
            // Smallest gap between neighbouring sorted phases, and smallest chord between the
            // matching points. The wrap from the last phase back to the first is not compared.
            // Outer points at 45, 135, 225 and 315 degrees with radius √2 give 90 and 2, halved
            // below to 45 and 1.
            for (int index = 1; index < maxKeyList.Count; index++)
            {
                tempDis = maxKeyList[index] - maxKeyList[index - 1];
                double tempDis1 = getDistanceOfTwoPoints(angleDic[maxKeyList[index]].Item1, angleDic[maxKeyList[index]].Item2,
                    angleDic[maxKeyList[index - 1]].Item1, angleDic[maxKeyList[index - 1]].Item2);
                if (index == 1)
                {
                    mindelta = tempDis;
                    gear = tempDis1;
                }
                mindelta = Math.Min(tempDis, mindelta);
                gear = Math.Min(gear, tempDis1);
            }
            mindelta = mindelta / 2;
            // Square root converts the largest power to a magnitude, in the same units as euqal
            // and gear.
            maxModulePower = Math.Sqrt(maxModulePower);//弄成相同量纲
            gear = gear / 2;
            // Integer division. For example, 16 points with 4 on the outer ring give minPoints 256
            // and symbolPoints 4. minPos is 1000 for 64 or more points, else 200.
            minPoints = 64 * iDic.Keys.Count / maxKeyList.Count;
            int symbolPoints = iDic.Keys.Count / maxKeyList.Count;
            minPos = ptsListAll.Count >= 64 ? 1000 : 200;
            return new Tuple<double, double, double, int, List<double>, double, int,Tuple<List<Tuple<double,double>>,int>>(
                maxModulePower, euqal, gear, minPoints, maxKeyList, mindelta, symbolPoints, new Tuple<List<Tuple<double,double>>,int>(ptsListAll, minPos));
        }

        public static Tuple<double, int, int, int, int, int> getDemodulationClock(double dataRate, int pf)
        {
            double clock = 0;
            int combin = 0;
            int displayPoints = 0;
            int pos1 = 1;


            // Strict > thresholds, so a rate exactly on a boundary takes the lower tier (4e6 gives
            // 20 samples per symbol). A rate at or below 14.615e3 matches no tier and leaves
            // displayPoints, combin and clock at 0.
            if (dataRate > 20.5 * 1e6)
            {
                pos1 = 1;
                combin = 1;
                displayPoints = 6;
            }
            else if (dataRate > 18.0 * 1e6)
            {
                pos1 = 1;
                combin = 1;
                displayPoints = 7;
            }
            else if (dataRate > 16.0 * 1e6)
            {
                pos1 = 1;
                combin = 1;
                displayPoints = 8;
            }
            else if (dataRate > 14.0 * 1e6)
            {
                pos1 = 1;
                combin = 1;
                displayPoints = 9;
            }
            else if (dataRate > 4e6)
            {
                pos1 = 1;
                combin = 1;
                displayPoints = 10;
            }
            else if (dataRate > 2e6)
            {
                pos1 = 1;
                combin = 2;
                displayPoints = 20;
            }
            else if (dataRate > 1e6)
            {
                pos1 = 1;
                combin = 4;
                displayPoints = 40;
            }
            else if (dataRate > 47.5e3)
            {
                pos1 = 1;
                combin = 8;
                displayPoints = 80;
            }
            else if (dataRate > 23.75e3)
            {
                pos1 = 1;
                combin = 16;
                displayPoints = 160;
            }else if (dataRate > 14.615e3)
            {
                pos1 = 1;
                combin = 26;
                displayPoints = 260;
            }

            // Samples per symbol times data rate; 3e6 gives 20 * 3e6 = 60e6.
            clock = displayPoints * dataRate;

            // Size in eighths, rounded up by multi. Note that the rounding test uses +128, not
            // displayPoints * 4. For example, pf 0, displayPoints 10 and combin 1 give 2124 / 8 =
            // 265; 2212 % 8 is 4, so the size is 266.
            int pointsForHeader = (208 + 64 * pf) * displayPoints + combin * 4 + displayPoints * 4;
            int demodulationSize = (pointsForHeader / 8);
            int multi;
            if (((208 + 64 * pf) * displayPoints + combin * 4 + 128) % 8 == 0)
            {
                multi = 0;
            }
            else
            {
                multi = 1;
            }
            demodulationSize = demodulationSize + multi;

            int symbol_time = Convert.ToInt32(1000.0 / (dataRate / 1e6));
            // Rounds 35 times the rate in MHz; 3e6 gives 105.
            int phasesweepsize = Convert.ToInt32(35 * (dataRate / 1e6));
            displayPoints = displayPoints / pos1;
            // Tuple order: clock, combin, size, displayPoints / pos1, pos1, phasesweepsize.
            return new Tuple<double ,int,int, int,int, int>(clock, combin, demodulationSize, displayPoints, pos1, phasesweepsize);
        }

        //新协议用到 on 2019-12-24 添加新协议对应的解调方法

        public static Tuple<double, int, int, int, int, int, double> getDemodulationClockByFreq(int mode, double dataRate)
        {
            // Same tier idea, with a mode switch, a per-tier seed and a decimation pos1. For rates
            // up to 47.5e3 and down to 1.484375e3, displayPoints / pos1 stays 80 (160/2 through
            // 2560/32); the lowest tier gives 160. Between mode 0 and the other modes, only combin
            // differs, and only in the tiers from 2e6 down to 11.875e3.
            double clock = 0;
            int combin = 0;
            int displayPoints = 0;
            int seed = 101;
            int pos1 = 1;

//阻塞********************************
            if (mode == 0)
            {
                if (dataRate > 4e6)
                {
                    pos1 = 1;
                    combin = 1;
                    displayPoints = 10;
                }
                else if (dataRate > 2e6)
                {
                    pos1 = 1;
                    combin = 1;
                    displayPoints = 20;
                }
                else if (dataRate > 1e6)
                {
                    pos1 = 1;
                    combin = 1;
                    displayPoints = 40;
                }
                else if (dataRate > 47.5e3)
                {
                    pos1 = 1;
                    combin = 1;
                    displayPoints = 80;
                }
                else if (dataRate > 23.75e3)
                {
                    pos1 = 2;
                    combin = 2;
                    displayPoints = 160;
                }
                else if (dataRate > 11.875e3)
                {
                    pos1 = 4;
                    combin = 4;
                    displayPoints = 320;
                }
                else if (dataRate > 5.9375e3)
                {
                    pos1 = 8;
                    combin = 8;
                    displayPoints = 640;
                }
                else if (dataRate > 2.96875e3)
                {
                    pos1 = 16;
                    combin = 16;
                    displayPoints = 1280;
                }
                else if (dataRate > 1.484375e3)
                {
                    pos1 = 32;
                    seed = 25;
                    combin = 32;
                    displayPoints = 2560;
                }
                else
                {
                    pos1 = 32;
                    seed = 20;
                    combin = 32;
                    displayPoints = 5120;
                }
            }else //非阻塞
            {
                if (dataRate > 4e6)
                {
                    pos1 = 1;
                    combin = 1;
                    displayPoints = 10;
                }
                else if (dataRate > 2e6)
                {
                    pos1 = 1;
                    combin = 2;
                    displayPoints = 20;
                }
                else if (dataRate > 1e6)
                {
                    pos1 = 1;
                    combin = 4;
                    displayPoints = 40;
                }
                else if (dataRate > 47.5e3)
                {
                    pos1 = 1;
                    combin = 8;
                    displayPoints = 80;
                }
                else if (dataRate > 23.75e3)
                {
                    pos1 = 2;
                    combin = 16;
                    displayPoints = 160;
                }
                else if (dataRate > 11.875e3)
                {
                    pos1 = 4;
                    combin = 32;
                    displayPoints = 320;
                }
                else if (dataRate > 5.9375e3)
                {
                    pos1 = 8;
                    combin = 8;
                    displayPoints = 640;
                }
                else if (dataRate > 2.96875e3)
                {
                    pos1 = 16;
                    combin = 16;
                    displayPoints = 1280;
                }
                else if (dataRate > 1.484375e3)
                {
                    pos1 = 32;
                    seed = 25;
                    combin = 32;
                    displayPoints = 2560;
                }
                else
                {
                    pos1 = 32;
                    seed = 20;
                    combin = 32;
                    displayPoints = 5120;
                }
            }
            //上面播上去时是唯一有点点区别的 其余的全部一样

            int pointsForHeader = combin * 4;
            clock =       displayPoints * dataRate;
			int preambleLength = seed * displayPoints + combin * 4 + pointsForHeader;
            int demodulationSize = (preambleLength / 8) + 1;

            // For example, 20 samples per symbol give 0.15.
            double centerFreqOffset = 3.0 / Convert.ToDouble(displayPoints);
            // Clamped between the values at 100000 and 500000, which work out to 7 and 35 with
            // these arguments.
            int freqDecrease = getDecrease(dataRate, 3.71133355E+6, 262143);
            if (freqDecrease > getDecrease(500000.0, 3.71133355E+6, 262143))
                freqDecrease = getDecrease(500000.0, 3.71133355E+6, 262143);
            if (freqDecrease < getDecrease(100000.0, 3.71133355E+6, 262143))
                freqDecrease = getDecrease(100000.0, 3.71133355E+6, 262143);

            displayPoints = displayPoints / pos1;
            
            return new Tuple<double, int, int, int, int, int, double>(clock, combin, demodulationSize, displayPoints, pos1, freqDecrease, centerFreqOffset);
        }

        public static int getDecrease(double dataRate, double clock, int length)
        {
            // Linear in rate: 200 at 100000 up to 1000 at 500000, then scaled by length / clock /
            // 2 and rounded by Convert.ToInt32. For example, 100000 with the arguments used above
            // gives 200 * 262143 / 3.71133355e6 / 2 ≈ 7.06, so 7.
            return Convert.ToInt32((((dataRate - 100000.0) / 400000.0) * 800.0 + 200.0) * length / clock / 2);
        }

        /// <summary>
        /// Builds eye traces of level symbols starting at pos1 + pos2 * symbol. Each sample is
        /// scaled by fact, has the offsets removed and is rotated by phase[countPhase]. The phase
        /// list needs one entry per symbol covered. If it runs out, the exception ends the loop and
        /// earlier traces are kept. A trace that would run past the samples is not built.
        /// </summary>
        public static void getEyeLines(int level, List<double> iPoint, List<double> qPoint, int symbol, int pos1, int pos2,
            double fact, double iOffset, double qOffset, List<double> phase,
            Dictionary<int, List<double>> iEyeDic, Dictionary<int, List<double>> qEyeDic, bool saveData)
        {
            iEyeDic.Clear();
            qEyeDic.Clear();
            int count = 1;
            int countPhase = 0;
            int countPoint = 0;
            try
            {
                for (int i = pos1 + pos2 * symbol; i < iPoint.Count; i += symbol * level)
                {
                    if (i + symbol * level > iPoint.Count)
                        break;
                    List<double> iEyeList = new List<double>();
                    List<double> qEyeList = new List<double>();
                    for (int j = i; j < i + symbol * level; j++)
                    {
                        Tuple<double, double> shifts = getPhaseShift(iPoint[j] * fact - iOffset, qPoint[j] * fact - qOffset, phase[countPhase]);
                        iEyeList.Add(shifts.Item1);
                        qEyeList.Add(shifts.Item2);
                        countPoint += 1;
                        // countPhase advances once every symbol samples, counted across all
                        // traces, so consecutive traces keep using consecutive per-symbol phases.
                        if (countPoint % symbol == 0)
                        {
                            countPhase += 1;
                        }
                    }
                    iEyeDic.Add(count, iEyeList);
                    qEyeDic.Add(count, qEyeList);
                    count++;
                }
            }
            catch (Exception e)
            {
                ;
            }
            saveToFile3(saveData, iEyeDic, qEyeDic);
        }

        //显示眼图的方法
        public static void getEyeLines(int level, List<double> iPoint, List<double> qPoint, int symbol,  Dictionary<int, List<double>> iEyeDic, Dictionary<int, List<double>> qEyeDic)
        {
            // Raw eye traces of 2 * level symbols from sample 0, with no scaling or rotation. An
            // incomplete tail is dropped by the break, and keys start at 1.
            iEyeDic.Clear();
            qEyeDic.Clear();
            int count = 1;
            try
            {
                for (int i = 0; i < iPoint.Count; i += symbol * level * 2)
                {
                    if (i + symbol * level * 2 > iPoint.Count)
                        break;
                    List<double> iEyeList = new List<double>();
                    List<double> qEyeList = new List<double>();
                    for (int j = i; j < i + symbol * level * 2; j++)
                    {
                        iEyeList.Add(iPoint[j]);
                        qEyeList.Add(qPoint[j]);
                    }
                    iEyeDic.Add(count, iEyeList);
                    qEyeDic.Add(count, qEyeList);
                    count++;
                }
            }
            catch (Exception e)
            {
                ;
            }
        }
        private static void saveToFile3(bool saveData, Dictionary<int, List<double>> iDic, Dictionary<int, List<double>> qDic)
        {
            // Writes a row per sample offset, each holding the I,Q pairs of every trace side by
            // side. It reads key 1 for the row count, so at least one trace must exist when
            // saveData is set. All traces have equal length because short ones are never built.
            if (saveData)
            {
                int length = iDic.Keys.Count;
                StreamWriter myFile3 = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/eye_lines.txt");
                myFile3.WriteLine("I,Q");
                for (int i = 0; i < iDic[1].Count; i++)
                {
                    string lines = "";
                    for (int j = 0; j < length; j++)
                    {
                        lines = lines + iDic[j + 1][i] + "," + qDic[j + 1][i] + ",";
                    }
                    myFile3.WriteLine(lines);
                }
                myFile3.Close();
            }
        }


        public static List<double> calcPhaseFreq(List<double> iPoint, List<double> qPoint)
        {
            // Returns one value per sample after the first. Atan phases are unwrapped with a
            // 126-degree jump threshold, and deltaP is the phase change since sample 0 with the
            // jumps removed. Each value is that change divided by the sample index, times the
            // constant over 2π. A steady 1 degree per sample gives deltaP 10 at index 10, so the
            // ratio is 1.
            List<double> PhaseList = new List<double>();
            List<double> phaseOffset = new List<double>();
            List<double> deltaP = new List<double>();
            List<double> freqOffset = new List<double>();
            for (int phase_i = 0; phase_i < iPoint.Count; phase_i++)
            {
                PhaseList.Add((Math.Atan(qPoint[phase_i] / iPoint[phase_i])) * 180.0 / Math.PI);
                if (phase_i == 0)
                {
                    phaseOffset.Add(PhaseList[PhaseList.Count - 1]);
                }
                else {
                    if (Math.Abs(PhaseList[PhaseList.Count - 1] - PhaseList[PhaseList.Count - 2]) > 126.0)
                    {
                        phaseOffset.Add(PhaseList[PhaseList.Count - 1] - PhaseList[PhaseList.Count - 2] + phaseOffset[phaseOffset.Count - 1]);
                    }
                    else {
                        phaseOffset.Add(phaseOffset[phaseOffset.Count - 1]);
                    }
                }
                deltaP.Add(PhaseList[PhaseList.Count - 1] - phaseOffset[phaseOffset.Count - 1]);
                if (deltaP.Count > 1 && phase_i != 0)
                {
                    double f_e = (deltaP[deltaP.Count - 1] / phase_i) * 3.711333E6 / (2 * Math.PI);
                    freqOffset.Add(f_e);
                }
            }
            return freqOffset;
        }


        public static int getFromDeviation(double DataRate, double mf )
        {
            // The deviation is rate times mf, mapped to 1, 2, 4, 8, 16 or 32 on thresholds that
            // double from 12500. For example, 50000 * 0.5 = 25000 gives 2, since each bound is
            // inclusive.
            double FromDeviation = DataRate * mf;
            int FMDeviationRange = 1;
            if (FromDeviation <= 12500)
            {
                FMDeviationRange = 1;
            }
            else if (FromDeviation <= 25000)
            {
                FMDeviationRange = 2;
            }
            else if (FromDeviation <= 50000)
            {
                FMDeviationRange = 4;
            }
            else if (FromDeviation <= 100000)
            {
                FMDeviationRange = 8;
            }
            else if (FromDeviation <= 200000)
            {
                FMDeviationRange = 16;
            }
            else if (FromDeviation <= 400000)
            {
                FMDeviationRange = 32;
            }
            return FMDeviationRange;
        }

        public static bool isThisMode(double DataRate)
        {

            // True from 100000 upward, inclusive.
            if (DataRate >= 100000)
            {
                return true;
            }
            return false;
        }
    }
}
