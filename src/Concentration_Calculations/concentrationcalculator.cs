/*
 * Converts a solution's concentration between several units and density, using cubic splines
 * fitted to a table of concentration versus density points. itxttotwodimentionaldoublearR parses
 * the table text into xyarr. iconcentrationcalculatorcreatespinearrayS then builds three
 * x-versus-density tables and fits a spline to each with isplineS. iconscalcconcentrationS,
 * iconscalcdensitY, iconscalcamountS and iDconsfunK fill the shared fconsvalarr slots from
 * whichever slot was typed. iconscalclastchanged keeps the last two edited slot numbers in
 * conscalcchangearr, and iconscalctextoutpuT and iconsdilutiontexT turn the results into screen
 * text. The remaining methods read and write backslash-delimited records in a file string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Concentration_Calculations
{
    /// <summary>
    /// Holds only static methods and no fields, so all state lives in the arrays the caller passes
    /// in. fconsvalarr slots 1 to 10 are the displayed values. Slots 12, 13, 16, 17 and 18 carry
    /// the stock value, the residual density, the density range and a second solution between
    /// calls.
    /// </summary>
    class concentrationcalculator
    {
       /// <summary>
       /// Builds three lookup tables that share the density column of xyarr and differ only in
       /// their x column, then fits a free spline (Ncase 2) through each one. Later code can then
       /// read density from a w/w%, a w/v or a mg/l value. arrpts must be at least 3, and
       /// conscalcfw must be nonzero because the mg/l column divides by it. The method always
       /// returns 0.
       /// </summary>
       internal static int iconcentrationcalculatorcreatespinearrayS(Int32 arrpts, double conscalcfw, double[,] xyarr, double[,] fwtodarr, double[,] fcubwtod, double[,] fmtodarr, double[,] fcubmtod, double[,] fwvtodarr, double[,] fcubwvtod)
        {
            Int32 i = 0;
            for (i = 0; i < arrpts; i++)                     /*SET UP THE CONCENTRATION AND DENSITY VECTORS*/
            {
                fwtodarr[0, i] = xyarr[0, i];                     /*X-VALUES FOR THE TABLE*/
                fwtodarr[1, i] = xyarr[1, i];                     /*Y-VALUES FOR THE TABLE*/
                // The x value is concentration times density, the same product
                // iconscalcconcentrationS stores in slot 2, so a slot-2 value can be looked up
                // here. Example: the point (10, 1.07) gives x = 10.7.
                fwvtodarr[0, i] = fwtodarr[0, i] * fwtodarr[1, i];
                fwvtodarr[1, i] = fwtodarr[1, i];
                // Uses the same formula as slot 3 in iconscalcconcentrationS. Example: with
                // conscalcfw 50, the point (10, 1.07) gives 10*1.07*10/50 = 2.14.
                fmtodarr[0, i] = fwtodarr[0, i] * fwtodarr[1, i] * 10.0 / conscalcfw;   /*X-VALUES FOR THE TABLE*/
                fmtodarr[1, i] = fwtodarr[1, i];                  /*Y-VALUES FOR THE TABLE*/
            }
            // Each call fills rows 0 to 3 of the coefficient array for intervals 0 to arrpts-2.
            // The x column must rise from point to point: the interval searches elsewhere assume
            // it, and an equal pair of x values gives a zero width that isplineS divides by.
            isplineS(2, fwtodarr, fcubwtod, arrpts, fwtodarr[0,0], fwtodarr[0, arrpts - 1]);
            isplineS(2, fmtodarr, fcubmtod, arrpts, fmtodarr[0,0], fmtodarr[0, arrpts - 1]);                      /*CALCULATE THE FUNCTIONS FOR THE SPLINES FOR THE CONCENTRATIONS*/
            isplineS(2, fwvtodarr, fcubwvtod, arrpts, fwvtodarr[0,0], fwvtodarr[0, arrpts - 1]);
            return 0;
        }
       /// <summary>
       /// Fits a cubic through each interval so that y ≈ S[0,j] + S[1,j]·dx + S[2,j]·dx² +
       /// S[3,j]·dx³, where dx = x − x[j] and j runs from 0 to arrpts-2. S is first used to hold
       /// the tridiagonal system: row 0 is the sub-diagonal, row 1 the main diagonal, row 2 the
       /// super-diagonal and row 3 the right-hand side. The same rows are then overwritten with the
       /// coefficients. The work arrays hold 1024 entries, so arrpts may not exceed 1024.
       /// </summary>
       internal static int isplineS(Int32 Ncase, double[,] fptsarr, double[,] S, Int32 arrpts, double xxmin, double xxmax)
        {
           /********************************************************************/
           /*                                                                  */
           /*             Cubic spline function                                */
           /*                                                                  */
           /*   3-TH ORDER SPLINE FUNKSJON MED PUNKTENE IN X(0..N) OG Y(0..N)  */
           /* LAGRES I S[0..3,0..N-1]  N > =2                                  */
           /*                                                                  */
           /*  BRUKER EN TRE-DIAGONAL GAUSS ALGORITME                          */
           /*                                                                  */
           /* Ncase=1: Klemmede splines (Need values for the deriv. at end pts)*/
           /* Ncase=2: Free splines                                            */
           /* Ncase=3: Ignorant splines                                        */
           /* Ncase=4: Ignorant splines                                        */
           /* Ncase=5: Periodic splines (Need values for the deriv. at end pts)*/
           /* Ncase=6: Binomial splines                                        */
           /*                                                                  */
           /********************************************************************/
            Int32 i;
            // h[j] is the width of interval j and tau[j] is its slope. y ends up holding the
            // second derivative at each point.
            Int32 j;
            double[] h = new double[1024];
            double[] tau = new double[1024];
            double[] y = new double[1024];
            // Cases 1 and 5 read these end values. They start at zero and are not changed, so case
            // 1 works with zero end slopes and case 5 with zero end second derivatives.
            double c11 = 0, cnn = 0, beta = 0, D2 = 0, tmp = 0;
            // i is the index of the last point, and the unknowns solved for are y[1] to y[i-1].
            i = arrpts - 1;
            // The first interval is done outside the loop because the loop builds row j from both
            // h[j-1] and h[j].
            h[0] = fptsarr[0,1] - fptsarr[0,0];
            tau[0] = (fptsarr[1,1] - fptsarr[1,0]) / h[0];
            j = 1;
            while (j <= i - 1)
            {
                h[j] = fptsarr[0,j + 1] - fptsarr[0,j];
                tau[j] = (fptsarr[1,j + 1] - fptsarr[1,j]) / h[j];
                S[0,j] = h[j];
                // Row j encodes h[j-1]·y[j-1] + 2(h[j-1]+h[j])·y[j] + h[j]·y[j+1] =
                // 6(tau[j]−tau[j-1]). S[0,j] is then read as the sub-diagonal of row j+1 during
                // elimination.
                S[1,j] = 2.0 * (h[j - 1] + h[j]);
                S[2,j] = h[j];
                j++;
            }
            j = 1;
            while (j <= i - 1)
            {
                // For a straight line through all points every tau is equal, so every right side
                // is 0 and all second derivatives solve to 0.
                S[3,j] = 6 * (tau[j] - tau[j - 1]);
                j++;
            }
            // Folds the end condition into the first and last rows. The free cases need no change
            // because y[0] and y[i] are zero and drop out of the equations.
            switch (Ncase)
            {
                case 1:                    /* -- Klemmede splines --  */
                    S[1,1]=(S[1,1])-h[0]/2.0;
                    S[3,1]=(S[3,1])-3.0*(tau[0]-c11);
                    S[1,i-1]=(S[1,i-1])-h[i-1]/2.0;
                    S[3,i-1]=(S[3,i-1])-3.0*(cnn-tau[i-1]);
                    break;
            case 2:
                case 6:                    /* -- Free cubic splines --  */
                    y[0]=0.0;
                    y[i]=0.0;
                    break;
            case 3:                    /* -- Ignorant splines --  */
                    // Ignorant case 3 assumes the second derivative continues in a straight line
                    // beyond y[1] and y[2], and folds the eliminated y[0] into row 1 (and y[i]
                    // likewise into row i-1).
                    S[1,1]=(S[1,1])+(h[0]+h[0]*h[0]/h[1]);
                    S[2,1]=(S[2,1])-h[0]*h[0]/h[1];
                    S[1,i-1]=(S[1,i-1])+(h[i-1]+h[i-1]*h[i-1]/h[i-2]);
                    S[0,i-2]=(S[0,i-2])-h[i-1]*h[i-1]/h[i-2];
                    break;
            case 4:                    /* -- Ignorant splines --  */
                    // Case 4 assumes y[0] = y[1] and y[i] = y[i-1], so h[0] and h[i-1] are simply
                    // added to the end diagonals.
                    S[1,1]=(S[1,1])+h[0];
                    S[1,i-1]=(S[1,i-1])+h[i-1];
                    break;
            case 5:                    /* -- Periodic splines  --  */
                    S[3,1]=(S[3,1])-h[0]*beta;
                    S[3,i-1]=(S[3,i-1])-h[i-1]*D2;
                    break;
            }
            // This is forward elimination without pivoting. It stays stable because each main
            // diagonal 2(h[j-1]+h[j]) is larger than the sum of its off-diagonals when all widths
            // are positive.
            j=2;
        /*for 2 to (i-1) do Triagonal decomposition */
            while (j <= i - 1)
            {
                tmp=S[0,j-1]/S[1,j-1];
                S[1,j]=(S[1,j])-tmp*(S[2,j-1]);
                S[3,j]=(S[3,j])-tmp*(S[3,j-1]);
                j++;
            }
        /* back substitution */
            y[i - 1] = S[3,i-1]/S[1,i-1];
            j=i-2;
            /*for i-2 step -1 to 1*/
            while (j >= 1)
            {
                y[j] = (S[3,j] - S[2,j] * y[j+1]) / S[1,j];
                j--;
            }
            // Fills the two end second derivatives that were kept out of the solve, matching the
            // condition chosen in the first switch.
            switch (Ncase)
            {
                case 1:                    /* -- Klemmet spline --  */
                    y[0] = 3.0*(tau[0]-c11)/h[0]-y[1]/2.0;
                    y[i]=3.0*(cnn-tau[i-1])/h[i-1]-y[i-1]/2.0;
                    break;
            case 2:
                case 6:                    /* -- Naturlig cubisk spline --  */
                    y[0]=0.0;
                    y[i]=0.0;
                    break;
            case 3:                    /* -- Ignorant spline --  */
                    y[0]=y[1]-h[0]*(y[2]-y[1])/h[1];
                    y[i]=y[i-1]+h[i-1]*(y[i-1]-y[i-2])/h[i-2];
                    break;
            case 4:                    /* -- Ignorant splines --  */
                    y[0]=y[1];
                    y[i]=y[i-1];
                    break;
            case 5:                    /* -- Periodiske splines --  */
                    y[0] = beta;
                    y[i] = D2;
                    break;
            }

            // Worked example: for points (0,0), (1,1) and (2,0), h = 1 and tau = 1 and −1. The
            // solve gives y[1] = −12/4 = −3. Interval 0 then gets coefficients 0, 1.5, 0 and −0.5,
            // which gives 1 at dx = 1, and interval 1 gets 1, 0, −1.5 and 0.5, which gives 0 at dx
            // = 1.
            j = 0;
            while (j <= i - 1)
            {
                if (Ncase == 6)      /*Bernstein Binomial splines*/
                {
                    // Case 6 discards the curvature, leaving a straight line from point j to point
                    // j+1.
                    S[0,j]=fptsarr[1,j];
                    S[1,j]=tau[j];
                    S[2,j]=0.0;
                    S[3,j]=0.0;
                }
                else 

                {
                    S[0,j]=fptsarr[1,j];
                    S[1,j]=tau[j]-h[j]*(2.0*y[j]+y[j+1])/6.00;
                    S[2,j]=y[j]/2.0;
                    S[3,j]=(y[j+1]-y[j])/(6.0*h[j]);
                }
                j++;
            }
            return 0;
        }
       /// <summary>
       /// Finds the concentration whose spline density equals the entered density, which may have
       /// two answers when the curve has an interior peak or dip. It writes the density range to
       /// slots 16 and 17 and the result to slot 13, or to slots 1, 2, 3, 5, 6 and 18. It returns 1
       /// when the density lies outside that range. With fewer than 3 points or conscalcfw ≤ 0 it
       /// returns 0 and writes nothing.
       /// </summary>
       internal static Int32 iconscalcdensitY(Int32 imodus, Int32 conscalcinbpair, double fmindens, double fmaxdens, double conscalcfw, double[,] fwtodarr, double[,] fcubwtod, double[] fconsvalarr)
        {
            Int32 functionReturnValue = 0;
            double densestimate = 0, seconddens = 0, bestcons = 0, consstep = 0;
            Int32 i = 0, j = 0;
            // These become the interval indices where the coarse scan saw its lowest and highest
            // density.
            Int32 minindex = 1, maxindex = 1;
            double bestdens = 0, firstcons, firstdens;
            if (conscalcinbpair > 2 && conscalcfw > 0)       /*check if the spline exists*/
            {
                // fconsvalarr[13]=residual input density, fconsvalarr[16]=mindensity, fconsvalarr[17]=maxdensity
                // fconsvalarr[18]=second concentration with the same density
                int startindex = 0, endindex = 0;
                int functiontype = 0; double estdensity;
                double x1start = 0, x1end = 0, x2start = 0, x2end = 0;
                double x1estimate = 0, conssample = 0, secondcons = 0;
                double foundpoint = -1, firstpoint = -1;
                double swapvalue; double minfind = 1e+30;
                double a3, b2, c1, dxuse, dxalt, densusevalue, densaltvalue, roundeddens;
                // A value of −1 means no second solution. iconscalctextoutpuT shows slot 18 only
                // when it is 0 or more.
                fconsvalarr[18] = -1; //reset double density solution

                // A residual density in slot 13 (0 or more) takes priority over the density in
                // slot 4. Slot 13 is −1 after iconscalcclearvarS.
                if (fconsvalarr[13] < 0)
                    estdensity = fconsvalarr[4];
                else
                    estdensity = fconsvalarr[13];
                // Whatever was passed in as fmindens and fmaxdens is replaced here. Both start
                // from the first table density.
                fmaxdens = fwtodarr[1, 0];

                fmindens = fmaxdens;
                // Makes two coarse passes in 0.1 steps over the x range. One extra step is clamped
                // to the last x so the endpoint gets sampled. Pass 0 finds the closest density
                // match and the density extremes. Pass 1 finds the closest match away from the
                // first one, which is the candidate second crossing.
                for (j = 0; j <= 1; j++)
                {
                    for (x1estimate = fwtodarr[0, 0]; x1estimate <= fwtodarr[0, conscalcinbpair - 1] + 0.1; x1estimate += 0.1)
                    {
                        if (x1estimate <= fwtodarr[0, conscalcinbpair - 1])
                            conssample = x1estimate;
                        else
                            conssample = fwtodarr[0, conscalcinbpair - 1];

                        i = 0;
                        // Picks the interval to evaluate. It stops at conscalcinbpair-2, so a
                        // sample beyond the last x would use the last cubic. Example: with x = 0,
                        // 10, 20, 30, 40 and a sample of 25, i = 2.
                        while (i <= conscalcinbpair - 3 && fwtodarr[0, i + 1] <= conssample)
                            i++;
                        densestimate = fcubwtod[3, i] * Math.Pow((conssample - fwtodarr[0, i]), 3) + fcubwtod[2, i] * Math.Pow((conssample - fwtodarr[0, i]), 2) + fcubwtod[1, i] * ((conssample - fwtodarr[0, i])) + fcubwtod[0, i];

                        if (Math.Abs(estdensity - densestimate) < minfind)
                        {
                            // firstpoint is −1 during pass 0, so no sample is excluded there. In
                            // pass 1, a first match at 12.3 excludes samples from 12.2 to 12.4.
                            if (conssample < firstpoint - 0.1 || conssample > firstpoint + 0.1)
                            {
                                foundpoint = conssample;
                                minfind = Math.Abs(estdensity - densestimate);
                                endindex = i;
                                // Stores a window of ±0.1 around the match for the fine scan
                                // later.
                                x2start = conssample - 0.1;
                                x2end = conssample + 0.1;
                            }
                        }
                        if (j == 0)
                        {
                            if (densestimate > fmaxdens)
                            {
                                fmaxdens = densestimate;
                                maxindex = i;
                            }
                            if (densestimate < fmindens)
                            {
                                fmindens = densestimate;
                                minindex = i;
                            }
                        }
                    }
                    // Saves the pass-0 match as the first solution and resets the search state so
                    // pass 1 starts fresh.
                    if (j == 0)
                    {
                        startindex = endindex;
                        x1start = x2start;
                        x1end = x2end;
                        firstpoint = foundpoint;
                        minfind = 1e+30;
                        foundpoint = -1;
                    }
                }

                /*adjust boundaries */
                if (x1start < fwtodarr[0, 0])
                    x1start = fwtodarr[0, 0];
                if (x1end > fwtodarr[0, conscalcinbpair - 1])
                    x1end = fwtodarr[0, conscalcinbpair - 1];
                i = -1;
                // Densities that rise at the start and fall at the end mean an interior maximum,
                // so i = maxindex; the reverse means a minimum. Otherwise i stays −1 and only one
                // solution is looked for.
                if (fwtodarr[1, 0] < fwtodarr[1, 1] && fwtodarr[1, conscalcinbpair - 2] > fwtodarr[1, conscalcinbpair - 1])
                    i = maxindex; // can range from 0 to conscalcinbpair -1
                else if (fwtodarr[1, 0] > fwtodarr[1, 1] && fwtodarr[1, conscalcinbpair - 2] < fwtodarr[1, conscalcinbpair - 1])
                    i = minindex;
                if (i != -1)
                {
                    // functiontype becomes 1 when the target density is at or above the higher end
                    // density next to a maximum, or at or below the lower end density next to a
                    // minimum. A horizontal line at that density can then cross the curve on both
                    // sides of the extremum.
                    if (fwtodarr[1, 0] <= fwtodarr[1, conscalcinbpair - 1] && fwtodarr[1, 0] <= fwtodarr[1, 1] && estdensity >= fwtodarr[1, conscalcinbpair - 1])
                        functiontype = 1;
                    if (fwtodarr[1, 0] >= fwtodarr[1, conscalcinbpair - 1] && fwtodarr[1, 0] <= fwtodarr[1, 1] && estdensity >= fwtodarr[1, 0])
                        functiontype = 1;
                    if (fwtodarr[1, 0] >= fwtodarr[1, conscalcinbpair - 1] && fwtodarr[1, 0] >= fwtodarr[1, 1] && estdensity <= fwtodarr[1, conscalcinbpair - 1])
                        functiontype = 1;
                    if (fwtodarr[1, 0] <= fwtodarr[1, conscalcinbpair - 1] && fwtodarr[1, 0] >= fwtodarr[1, 1] && estdensity <= fwtodarr[1, 0])
                        functiontype = 1;
                }
                if (functiontype == 1)
                {
                    if (x2start < fwtodarr[0, 0])
                        x2start = fwtodarr[0, 0];
                    if (x2end > fwtodarr[0, conscalcinbpair - 1])
                        x2end = fwtodarr[0, conscalcinbpair - 1];
                    // The extremum lies where the cubic's derivative 3a·dx² + 2b·dx + c is zero.
                    // The two roots come from the quadratic formula and are offsets from the start
                    // of interval i.
                    a3 = 3 * fcubwtod[3, i];
                    b2 = 2 * fcubwtod[2, i];
                    c1 = fcubwtod[1, i];
                    dxuse = (-b2 + Math.Sqrt(Math.Pow(b2, 2) - 4 * a3 * c1)) / (2 * a3);
                    dxalt = (-b2 - Math.Sqrt(Math.Pow(b2, 2) - 4 * a3 * c1)) / (2 * a3);
                    densusevalue = fcubwtod[3, i] * Math.Pow(dxuse, 3) + fcubwtod[2, i] * Math.Pow(dxuse, 2) + fcubwtod[1, i] * dxuse + fcubwtod[0, i];
                    densaltvalue = fcubwtod[3, i] * Math.Pow(dxalt, 3) + fcubwtod[2, i] * Math.Pow(dxalt, 2) + fcubwtod[1, i] * dxalt + fcubwtod[0, i];

                    // The chosen extremum density is rounded to four decimals: down at a maximum
                    // and up at a minimum, so the limit stays within the curve's reach. Example:
                    // 1.23456789 becomes 1.2345 at a maximum and 1.2346 at a minimum.
                    if (dxalt >= fwtodarr[0, 0] && dxalt <= fwtodarr[0, conscalcinbpair - 1])
                    {
                        if (i == maxindex || i == -1)
                            roundeddens = Math.Floor(densaltvalue * 10000.0) / 10000.0;
                        else
                            roundeddens = Math.Ceiling(densaltvalue * 10000.0) / 10000.0;
                    }
                    else
                    {
                        if (i == maxindex || i == -1)
                            roundeddens = Math.Floor(densusevalue * 10000.0) / 10000.0;
                        else
                            roundeddens = Math.Ceiling(densusevalue * 10000.0) / 10000.0;
                    }

                    // The extremum widens the range only when it lies beyond both end densities.
                    if (roundeddens > fwtodarr[1, 0] && roundeddens > fwtodarr[1, conscalcinbpair - 1])
                        fmaxdens = roundeddens;
                    if (roundeddens < fwtodarr[1, 0] && roundeddens < fwtodarr[1, conscalcinbpair - 1])
                        fmindens = roundeddens;
                }//end double density solutions

                // Makes sure every table density also falls inside the reported range.
                for (j = 0;   j <= conscalcinbpair - 1;   j++)
                {
                    if (fwtodarr[1, j] > fmaxdens)
                        fmaxdens = fwtodarr[1, j];
                    if (fwtodarr[1, j] < fmindens)
                        fmindens = fwtodarr[1, j];
                }
                //begin calculate concentration for a box
                consstep = 0.0001;
                i = startindex;
                conssample = x1start;
                minfind = 1e+30;

                while (conssample <= x1end)
                {
                    densestimate = fcubwtod[3, i] * Math.Pow((conssample - fwtodarr[0, i]), 3) + fcubwtod[2, i] * Math.Pow(((conssample - fwtodarr[0, i])), 2) + fcubwtod[1, i] * (((conssample - fwtodarr[0, i]))) + fcubwtod[0, i];
                    if (Math.Abs(densestimate - estdensity) < minfind)
                    {
                        bestcons = conssample;
                        bestdens = densestimate;
                        minfind = Math.Abs(densestimate - estdensity);
                    }
                    conssample += consstep;
                }
                // Keeps the first solution before the second scan reuses bestcons and bestdens.
                firstdens = bestdens; firstcons = bestcons;

                // The second window is scanned only when two crossings are possible.
                if (functiontype == 1)
                {
                    i = endindex;
                    conssample = x2start;
                    minfind = 1e+30;
                    while (conssample <= x2end)
                    {
                        densestimate = fcubwtod[3, i] * Math.Pow((conssample - fwtodarr[0, i]), 3) + fcubwtod[2, i] * Math.Pow(((conssample - fwtodarr[0, i])), 2) + fcubwtod[1, i] * (((conssample - fwtodarr[0, i]))) + fcubwtod[0, i];
                        if (Math.Abs(densestimate - estdensity) < minfind)
                        {
                            bestcons = conssample;
                            bestdens = densestimate;
                            minfind = Math.Abs(densestimate - estdensity);
                        }
                        conssample += consstep;
                    }
                    seconddens = bestdens;
                    secondcons = bestcons;
                    //end box calc
                }
                // The range is written even when the density is out of range, so
                // iconscalcconcentrationS can use it in its error 2 test.
                fconsvalarr[16] = fmindens; fconsvalarr[17] = fmaxdens;
                if (estdensity <= fmaxdens && estdensity >= fmindens)
                {
                    if (imodus == 0)
                    {

                        // Orders the two answers so firstcons is the smaller one. Example: matches
                        // at 40 and 12 become firstcons 12 and secondcons 40.
                        if (functiontype == 1 && secondcons < firstcons)
                        {
                            swapvalue = firstcons; firstcons = secondcons; secondcons = swapvalue;
                            swapvalue = firstdens; firstdens = seconddens; seconddens = swapvalue;
                        }
                        // In residual mode only slot 13 is replaced, by the found concentration,
                        // and the other slots are left alone.
                        if (fconsvalarr[13] > -1)
                            fconsvalarr[13] = firstcons;
                        else
                        {
                            fconsvalarr[1] = firstcons;
                            // Slot 18 gets a value only when a second crossing was searched for;
                            // otherwise it stays −1.
                            if (functiontype != 0)
                                fconsvalarr[18] = secondcons;
                            fconsvalarr[2] = firstcons * firstdens;
                            fconsvalarr[3] = firstcons * firstdens * 10.0 / conscalcfw;
                            // Example: with w = 10 and conscalcfw 50, this gives 1000·(100/90 −
                            // 1)/50 ≈ 2.222.
                            fconsvalarr[5] = 1000.0 * (100.0 / (100.0 - firstcons) - 1.0) / conscalcfw;
                            // Example: with w = 10 and conscalcfw 50, this gives 10/(10 +
                            // 2.7754·90) ≈ 0.0385.
                            fconsvalarr[6] = firstcons / (firstcons + conscalcfw / 18.0153 * 100 - conscalcfw / 18.0153 * firstcons);

                        }
                    }
                }
                else
                    functionReturnValue = 1;
            }
            return functionReturnValue;
        }
       /// <summary>
       /// Computes slots 1 to 6 from the one selected by conscalcfocus. Return codes: 0 for OK, 1
       /// when w/w% is outside the table's x range, 2 when the density is outside slots 16–17, 3
       /// when conscalcfw ≤ 0, 4 for bad input and 5 for fewer than 3 points. With numbstrtestflag
       /// 0 the string is not parsed, so the slot must already hold the value. An empty numbstr
       /// skips all calculation.
       /// </summary>
       internal static Int32 iconscalcconcentrationS(string numbstr, Int32 numbstrtestflag, Int32 conscalcfocus, Int32 conscalcinbpair, Int32[] conscalcchangearr, double conscalcfw, double[,] fwtodarr, double[,] fmtodarr, double[,] fwvtodarr, double[,] fcubwtod, double[,] fcubmtod, double[,] fcubwvtod, double[] fconsvalarr)
        {

            Int32 errorst1, spcalcfocus;
            errorst1 = 0;
            // Parsing stores the number in fconsvalarr[conscalcfocus]. Codes 3 and 5 are set after
            // this one, so they replace a 4.
            if (numbstrtestflag == 1 && iconscalcnumbererrchecK(numbstr, fconsvalarr, conscalcfocus) > 0)  /*IF THE NUMBER INPUT IS NOT *reasonable* THEN MARK THIS AS ERROR 4*/
                errorst1 = 4;
            if (conscalcfw <= 0)
                errorst1 = 3;                                        /*THE SUBSTANCE IS MISSING*/
            else if (conscalcinbpair < 3)                  /*CHECK IF THE SPLINES EXIST, ELSE MARK THIS AS ERROR 5*/
                errorst1 = 5;
            if (errorst1 == 0 && numbstr.Length > 0)         /*CALC CONCENTRATIONS IF SPLINES EXISTS, IF THE NUMBER IS CORRECT AND IF AT LEAST 1 NUMBER IS INPUT*/
            {
                if (conscalcfocus == 1)           /*CALCULATE PROPER VALUES FOR THE CONSTANTS THAT WERE NOT INPUT*/
                                                  /*BASED ON THE INPUT CONCENTRATION. THIS IS DONE USING THE*/
                                                  /*C3-SPLINES FOR THE CONCENTRATION TABLES*/
                {
                    // Clears the other outputs except density (slot 4). This matters for focus 4,
                    // where slot 4 is the input.
                    for (spcalcfocus = 1; spcalcfocus <= 6;spcalcfocus++)
                        if (spcalcfocus != 1 && spcalcfocus != 4)
                            fconsvalarr[spcalcfocus] = 0.0;
                    if (fconsvalarr[1] >= 0)
                    {
                        /*IDENTIFY AT WHICH INTERVAL THE INPUT CONCENTRATION IS INDEXED*/
                        /*AS TO USE THE CORRECT C3-SPLINE IN THE CALCULATIONS*/
                        spcalcfocus = 0;
                        // The interval search stops at conscalcinbpair-2, so a value past the last
                        // x is extrapolated with the last cubic. Error 1 at the end reports it.
                        while (spcalcfocus <= conscalcinbpair - 3 && fwtodarr[0, spcalcfocus + 1] <= fconsvalarr[1])
                            spcalcfocus++;
                        fconsvalarr[4] = fcubwtod[3, spcalcfocus] * Math.Pow((fconsvalarr[1] - fwtodarr[0, spcalcfocus]), 3) + fcubwtod[2, spcalcfocus] *
                            Math.Pow((fconsvalarr[1] - fwtodarr[0, spcalcfocus]), 2) + fcubwtod[1, spcalcfocus] * ((fconsvalarr[1] - fwtodarr[0, spcalcfocus])) + fcubwtod[0, spcalcfocus];
                        // Example: w = 10, density 1.07 and conscalcfw 50 give slot 2 = 10.7 and
                        // slot 3 = 2.14.
                        fconsvalarr[2] = fconsvalarr[4] * fconsvalarr[1];
                        fconsvalarr[3] = fconsvalarr[1] * fconsvalarr[4] * 10.0 / conscalcfw;
                        fconsvalarr[6] = fconsvalarr[1] / (fconsvalarr[1] + conscalcfw / 18.0153 * 100.0 - conscalcfw / 18.0153 * (fconsvalarr[1]));
                        // At w = 100 the denominator 100 − w is zero, so slot 5 keeps the 0 set
                        // above.
                        if (fconsvalarr[1] != 100.0)
                            fconsvalarr[5] = 1000.0 * (100.0 / (100.0 - fconsvalarr[1]) - 1.0) / conscalcfw;

                    }
                }
                if (conscalcfocus == 2)            /*CALCULATE PROPER VALUES FOR THE CONSTANTS THAT WERE NOT INPUT*/
                                                   /*BASED ON THE INPUT CONCENTRATION. THIS IS DONE USING THE C3-SPLINES*/
                                                   /*FOR THE CONCENTRATION TABLES*/
                {
                    for (spcalcfocus = 1; spcalcfocus <= 6; spcalcfocus++)
                        if (spcalcfocus != 2 && spcalcfocus != 4)
                            fconsvalarr[spcalcfocus] = 0;
                    if (fconsvalarr[2] >= 0)

                    {
                        /*IDENTIFY AT WHICH INTERVAL THE INPUT CONCENTRATION IS INDEXED*/
                        /*AS TO USE THE CORRECT C3-SPLINE IN THE CALCULATIONS*/
                        spcalcfocus = 0;
                        // A w/v input is searched in the table whose x is concentration times
                        // density.
                        while (spcalcfocus <= conscalcinbpair - 3 && fwvtodarr[0, spcalcfocus + 1] <= fconsvalarr[2])
                            spcalcfocus++;
                        fconsvalarr[4] = fcubwvtod[3, spcalcfocus] * Math.Pow((fconsvalarr[2] - fwvtodarr[0, spcalcfocus]), 3) + fcubwvtod[2, spcalcfocus] *
                            Math.Pow((fconsvalarr[2] - fwvtodarr[0, spcalcfocus]), 2) + fcubwvtod[1, spcalcfocus] * ((fconsvalarr[2] - fwvtodarr[0, spcalcfocus])) + fcubwvtod[0, spcalcfocus];
                        /*CALCULATE THE OTHER CONCENTRATIONS BASED ON THE INPUT CONCENTRATION*/
                        // w/v divided by density gives w/w%. [2] keeps the w/v input.
                        fconsvalarr[1] = fconsvalarr[2] / fconsvalarr[4];

                        fconsvalarr[3] = fconsvalarr[1] * fconsvalarr[4] * 10.0 / conscalcfw;  //mg/litres
                        if (100.0 - fconsvalarr[1] != 0)
                            fconsvalarr[5] = 1000.0 * (100.0 / (100.0 - fconsvalarr[1]) - 1.0) / conscalcfw;
                        if (fconsvalarr[1] + conscalcfw / 18.0153 * 100.0 - conscalcfw / 18.0153 * (fconsvalarr[1]) != 0)
                            fconsvalarr[6] = fconsvalarr[1] / (fconsvalarr[1] + conscalcfw / 18.0153 * 100.0 - conscalcfw / 18.0153 * fconsvalarr[1]);

                    }
                }
                if (conscalcfocus == 3)          /*CALCULATE PROPER VALUES FOR THE CONSTANTS THAT WERE NOT INPUT*/
                                                 /*BASED ON THE INPUT CONCENTRATION IN MG/LITRE. THIS IS DONE USING THE C3-SPLINES*/
                                                 /*FOR THE CONCENTRATION TABLES*/
                {
                    for (spcalcfocus = 1; spcalcfocus <= 6; spcalcfocus++)
                        if (spcalcfocus != 3 && spcalcfocus != 4)
                            fconsvalarr[spcalcfocus] = 0;
                    if (fconsvalarr[3] >= 0)
                    {
                        /*IDENTIFY AT WHICH INTERVAL THE INPUT CONCENTRATION IS INDEXED*/
                        /*AS TO USE THE CORRECT C3-SPLINE IN THE CALCULATIONS*/
                        spcalcfocus = 0;
                        while (spcalcfocus <= conscalcinbpair - 3 && fmtodarr[0, spcalcfocus + 1] <= fconsvalarr[3])
                            spcalcfocus++;
                        fconsvalarr[4] = fcubmtod[3, spcalcfocus] * Math.Pow((fconsvalarr[3] - fmtodarr[0, spcalcfocus]), 3) + fcubmtod[2, spcalcfocus] *
                            Math.Pow((fconsvalarr[3] - fmtodarr[0, spcalcfocus]), 2) + fcubmtod[1, spcalcfocus] * ((fconsvalarr[3] - fmtodarr[0, spcalcfocus])) + fcubmtod[0, spcalcfocus];
                        /*CALCULATE THE OTHER CONCENTRATIONS BASED ON THE CONCENTRATION IN MG/LITRE*/
                        if (fconsvalarr[4] * 10.0 / conscalcfw > 0)
                        {
                            // Example: 2.14/(1.07·10/50) = 2.14/0.214 = 10.
                            fconsvalarr[1] = fconsvalarr[3] / (fconsvalarr[4] * 10.0 / conscalcfw);
                            if (100.0 - fconsvalarr[1] != 0)
                                fconsvalarr[5] = 1000.0 * (100.0 / (100.0 - fconsvalarr[1]) - 1.0) / conscalcfw;
                            if (fconsvalarr[1] + conscalcfw / 18.0153 * 100.0 - conscalcfw / 18.0153 * (fconsvalarr[1]) != 0)
                                fconsvalarr[6] = fconsvalarr[1] / (fconsvalarr[1] + conscalcfw / 18.0153 * 100.0 - conscalcfw / 18.0153 * fconsvalarr[1]);

                            fconsvalarr[2] = fconsvalarr[4] *  /*DENSITET GANGER KONS*/ fconsvalarr[1];

                        }
                    }
                }
                if (conscalcfocus == 4)      /*CALCULATE PROPER VALUES FOR THE CONSTANTS THAT WERE NOT INPUT*/
                                             /*BASED ON THE DENSITY OF THE INPUT VALUE*/
                {
                    // imodus 0 makes iconscalcdensitY write its results into the slots. The two
                    // zero arguments are replaced inside that method.
                    iconscalcdensitY(0, conscalcinbpair, 0, 0, conscalcfw, fwtodarr, fcubwtod, fconsvalarr);
                }
                if (conscalcfocus == 5)  
                {
                    for (spcalcfocus = 1; spcalcfocus <= 6; spcalcfocus++)
                        if (spcalcfocus != 4 && spcalcfocus != 5)
                            fconsvalarr[spcalcfocus] = 0;
                    if (fconsvalarr[5] >= 0)
                    {
                        // Inverts the slot-5 formula. Example: 2.222 with conscalcfw 50 gives
                        // 50·2.222/1000·100/(1 + 0.1111) ≈ 10.
                        fconsvalarr[1] = conscalcfw * fconsvalarr[5] / 1000.0 * 100.0 / (1 + conscalcfw * fconsvalarr[5] / 1000.0);
                        spcalcfocus = 0;
                        while (spcalcfocus <= conscalcinbpair - 3 && fwtodarr[0, spcalcfocus + 1] <= fconsvalarr[1])
                            spcalcfocus++;
                        fconsvalarr[4] = fcubwtod[3, spcalcfocus] * Math.Pow((fconsvalarr[1] - fwtodarr[0, spcalcfocus]), 3) + fcubwtod[2, spcalcfocus] *
                            Math.Pow((fconsvalarr[1] - fwtodarr[0, spcalcfocus]), 2) + fcubwtod[1, spcalcfocus] * ((fconsvalarr[1] - fwtodarr[0, spcalcfocus])) + fcubwtod[0, spcalcfocus];
                        fconsvalarr[3] = fconsvalarr[1] * fconsvalarr[4] * 10.0 / conscalcfw;
                        
                        fconsvalarr[2] = fconsvalarr[4] *  /*IS DENSITY * CONC*/ fconsvalarr[1];
                        if (fconsvalarr[1] + conscalcfw / 18.0153 * 100.0 - conscalcfw / 18.0153 * (fconsvalarr[1]) != 0)
                            fconsvalarr[6] = fconsvalarr[1] / (fconsvalarr[1] + conscalcfw / 18.0153 * 100.0 - conscalcfw / 18.0153 * (fconsvalarr[1]));
                    }
                }
                if (conscalcfocus == 6)  
                {
                    for (spcalcfocus = 1; spcalcfocus <= 6; spcalcfocus++)
                        if (spcalcfocus != 4 && spcalcfocus != 6)
                            fconsvalarr[spcalcfocus] = 0;
                    if (fconsvalarr[6] >= 0 && (1 + fconsvalarr[6] * conscalcfw / 18.0153 - fconsvalarr[6]) != 0)
                    {
                        // Inverts the slot-6 formula. Example: 0.0385 with conscalcfw 50 gives
                        // 100·0.10685/1.06835 ≈ 10.0.
                        fconsvalarr[1] = 100 * fconsvalarr[6] * conscalcfw / 18.0153 / (1 + fconsvalarr[6] * conscalcfw / 18.0153 - fconsvalarr[6]);
                        // When the result is 100, every slot except 1 and 6 keeps the 0 set by the
                        // clearing loop.
                        if (fconsvalarr[1] != 100.0)
                        {
                            spcalcfocus = 0;
                            while (spcalcfocus <= conscalcinbpair - 3 && fwtodarr[0, spcalcfocus + 1] <= fconsvalarr[1])
                                spcalcfocus++; 
                            fconsvalarr[4] = fcubwtod[3, spcalcfocus] * Math.Pow((fconsvalarr[1] - fwtodarr[0, spcalcfocus]), 3) + fcubwtod[2, spcalcfocus] *
                                Math.Pow((fconsvalarr[1] - fwtodarr[0, spcalcfocus]), 2) + fcubwtod[1, spcalcfocus] * ((fconsvalarr[1] - fwtodarr[0, spcalcfocus])) + fcubwtod[0, spcalcfocus];
                            fconsvalarr[3] = fconsvalarr[1] * fconsvalarr[4] * 10.0 / conscalcfw;
                            if (100.0 - fconsvalarr[1] != 0)
                                fconsvalarr[5] = 1000.0 * (fconsvalarr[1] / (100.0 - fconsvalarr[1])) / (conscalcfw);

                            fconsvalarr[2] = fconsvalarr[4] *  /*DENSITY * CONC */  fconsvalarr[1];
                        }
                    }
                }
                // Runs after every branch, so a result extrapolated beyond the table ends is still
                // flagged.
                if (fconsvalarr[1] < fwtodarr[0, 0] || fconsvalarr[1] > fwtodarr[0, conscalcinbpair - 1])
                    errorst1 = 1;
                // Compares against the range last stored by iconscalcdensitY, which is 0–0 after
                // the tables are reset. Error 2 takes the place of error 1 when both apply.
                if (fconsvalarr[4] < fconsvalarr[16] || fconsvalarr[4] > fconsvalarr[17])        /*CHECK IF THE RESULTING DENSITY IS WITHIN THE RANGE OF THE TABLES*/
                    errorst1 = 2;                                           /*IF NOT MARK THIS AS ERROR 2*/
                if (fconsvalarr[1] <= 0)
                    fconsvalarr[4] = 0;

                // Amounts in slots 7 to 10 are refreshed only for typed input whose anchor is an
                // amount field. Calls from iconscalcamountS pass flag 0, so they never come back
                // here.
                if (errorst1 == 0 && numbstrtestflag == 1 && conscalcchangearr[0] > 6 && conscalcchangearr[0] < 11)
                    iDconsfunK(conscalcchangearr, conscalcfw, fconsvalarr);
            }//end errorst=0 and numbstr length > 0
            return errorst1;
        }
        /// <summary>
        /// Recomputes the amount slots from the concentration slots, keeping fixed the field named
        /// by conscalcchangearr[0]. Anchor 9 recomputes 7, 8 and 10. Anchor 10 recomputes 9 first,
        /// then 7 and 8. Anchors 7 and 8 recompute 9 and 10. It always returns 0.
        /// </summary>
        internal static Int32 iDconsfunK(Int32[] conscalcchangearr, double conscalcfw, double[] fconsvalarr)
        {
            if (fconsvalarr[9] > 0)
            {
                if (conscalcchangearr[0] < 7 || conscalcchangearr[0] > 8)
                    if (conscalcchangearr[0] == 9)
                    {
                        // Example: [9] = 100, density 1.07 and w = 10 give [7] = 100·1.07·10/100 =
                        // 10.7, [8] = 10.7/conscalcfw and [10] = 107.
                        fconsvalarr[7] = fconsvalarr[9] * (fconsvalarr[4] * fconsvalarr[1]) / 100.0;
                        fconsvalarr[8] = fconsvalarr[9] * (fconsvalarr[4] * fconsvalarr[1] / 100.0) / conscalcfw;
                        fconsvalarr[10] = fconsvalarr[9] * (fconsvalarr[4]);
                        return 0;
                    }
            }

            if (fconsvalarr[10] > 0)
            {
                if (conscalcchangearr[0] < 7 || conscalcchangearr[0] > 8)
                    if (conscalcchangearr[0] == 10)
                    {
                        // Example: [10] = 107 with density 1.07 gives [9] = 100, and slots 7 and 8
                        // then follow as in the anchor-9 branch.
                        fconsvalarr[9] = fconsvalarr[10] / (fconsvalarr[4]);
                        fconsvalarr[7] = fconsvalarr[9] * (fconsvalarr[4] * fconsvalarr[1]) / 100.0;
                        fconsvalarr[8] = fconsvalarr[9] * (fconsvalarr[4] * fconsvalarr[1] / 100.0) / conscalcfw;
                        return 0;
                    }
            }

            //SO2 compensation
            if (fconsvalarr[7] > 0 && conscalcchangearr[0] < 9)
            {
                // Example: [7] = 10.7, w = 10 and density 1.07 give [9] = 100·10.7/10/1.07 = 100
                // and [10] = 107.
                fconsvalarr[9] = 100.0 * fconsvalarr[7] / fconsvalarr[1] / fconsvalarr[4];

                fconsvalarr[10] = 100.0 * fconsvalarr[7] / fconsvalarr[1];
            }
            return 0;
        }
       /// <summary>
       /// Formats fconsvalarr into status and output strings and returns the code from
       /// iconsdilutiontexT. The values in conscalcchangearr[0] and [1] are used as indices into
       /// fconsvalarr, conscalcerrorstatus and sconscalcouttxt, so they must be within all three
       /// arrays.
       /// </summary>
       internal static Int32 iconscalctextoutpuT(string[] txt, string[] serrtxt, string[] sconscalcouttxt, Int32 ilanguage, Int32 iconscalcdilutedselected,
            Int32 conscalcinbpair, Int32[] conscalcchangearr, Int32[] conscalcerrorstatus, double conscalcfw, double[,] fwtodarr, double[,] fmtodarr, double[,] fwvtodarr, double[,] fcubwtod, double[,] fcubmtod, double[,] fcubwvtod, double[] fconsvalarr)
        {
            Int32 i;
            txt[0] = "";
            string[] s = new string[9];
            // When ilanguage is 47 the Norwegian text set is used; any other value gives English.
            if (ilanguage == 47)
            {
                s[0] = "Beregningsstatus: OK";
                s[1] = "Beregningsstatus: FEIL";
                s[2] = "Beregningsstatus: MANGLENDE FORBINDELSE";
                s[3] = "Beregningsstatus: UTENFOR BEREGNINGSOMRÅDE";
                s[4] = "Beregningsstatus: UGYLDIG TALL";
                s[5] = "Beregningsstatus: FOR FÅ PUNKTER";
                s[7] = "Konsentrasjon";
                s[8] = "To kons. samme tetthet: ";
            }
            else
            {
                s[0] = "Calculation status: OK";
                s[1] = "Calculation status: ERROR";
                s[2] = "Calculation status: MISSING SUBSTANCE";
                s[3] = "Calculation status: OUT OF RANGE";
                s[4] = "Calculation status: ILLEGAL NUMBER";
                s[5] = "Calculation status: TO FEW POINTS";
                s[7] = "Concentration";
                s[8] = "Double density match:";
            }
            // When the anchor and the last edited field are the same, the edit starts a fresh
            // calculation. A concentration field clears slots 7–10. Field 9 or 10 clears every
            // slot from 1 to 10 except itself. Fields 7 and 8 clear everything but those two.
            if (conscalcchangearr[0] == conscalcchangearr[1])
            {

                if (conscalcchangearr[1] > 0 && conscalcchangearr[1] < 7)
                    for (i = 7;   i <= 10;   i++)
                        fconsvalarr[i] = 0.0;                 //from left col

                else if (conscalcchangearr[1] == 9)
                {
                    for (i = 1;   i <= 10;   i++)
                        if (i != 9)
                            fconsvalarr[i] = 0.0;
                }
                else if (conscalcchangearr[1] == 10)
                {
                    for (i = 1;   i <= 10;   i++)
                        if (i != 10)
                            fconsvalarr[i] = 0.0;
                }
                else if (conscalcchangearr[1] == 7 || conscalcchangearr[1] == 8)
                {
                    for (i = 1;   i <= 10;   i++)
                        if (i != 7 && i != 8)
                            fconsvalarr[i] = 0.0;
                }
            }
            /*calcconcentrations of all to the screen*/
            if (conscalcerrorstatus[conscalcchangearr[0]] == 0 && conscalcerrorstatus[conscalcchangearr[1]] == 0)
            {
                // Values are shown with six significant digits. The field being typed is skipped
                // so its text is not rewritten, and values that are not positive are shown as
                // blanks.
                for (i = 1;   i <= 10;   i++)                    //convert double to string 
                {
                    if (i != conscalcchangearr[1] && fconsvalarr[i] > 0)
                        sconscalcouttxt[i] = String.Format("{0:G6}", fconsvalarr[i]);
                    else if (i != conscalcchangearr[1])
                        sconscalcouttxt[i] = "";
                }
            }
            // On an error, or when the edited value is not positive, every field except the anchor
            // and the edited one is blanked.
            if (fconsvalarr[conscalcchangearr[1]] <= 0 || conscalcerrorstatus[conscalcchangearr[0]] != 0 || conscalcerrorstatus[conscalcchangearr[1]] != 0)
                for (i = 1;   i <= 10;   i++)
                    if (i != conscalcchangearr[1] && i != conscalcchangearr[0])
                        sconscalcouttxt[i] = "";
            if (conscalcerrorstatus[conscalcchangearr[0]] == 0 && conscalcerrorstatus[conscalcchangearr[1]] == 0)
            {
                // When the anchor is 7 or 8, only its partner is rewritten, using ToString at full
                // precision.
                if (conscalcchangearr[0] == 7 || conscalcchangearr[0] == 8)
                    if (fconsvalarr[conscalcchangearr[0]] > 0)
                    {
                        if (conscalcchangearr[0] == 7)
                        {
                            sconscalcouttxt[8] = fconsvalarr[8].ToString();
                        }
                        else
                        {
                            sconscalcouttxt[7] = fconsvalarr[7].ToString();
                        }

                    }
                // With a concentration anchor, slots 1–6 are all rewritten except the anchor
                // itself, including the last edited field.
                if (conscalcchangearr[0] > 0 && conscalcchangearr[0] < 7 && fconsvalarr[conscalcchangearr[0]] > 0)
                {
                    for (i = 1;   i < 7;  i++)
                        if (i != conscalcchangearr[0])
                        {
                            sconscalcouttxt[i] = String.Format("{0:G6}", fconsvalarr[i]);
                        }
                }
            }

            // dilutiontext[1] comes from txt[1] and is inserted into the dilution message as the
            // substance text.
            Int32 errstdil = iconsdilutiontexT(txt, iconscalcdilutedselected, ilanguage, conscalcinbpair,
                conscalcfw, fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
          

            serrtxt[0] = s[0];
            if (conscalcchangearr[1] > 0 && conscalcchangearr[1] < 11 && (conscalcerrorstatus[conscalcchangearr[0]] > 0 || conscalcerrorstatus[conscalcchangearr[1]] > 0))
                serrtxt[0] = s[1];

            serrtxt[1] = s[7];
            // A second concentration is shown only after a density edit, and only when
            // iconscalcdensitY found two crossings.
            if (conscalcchangearr[1] == 4 && fconsvalarr[18] >= 0)
            {
                serrtxt[2] = fconsvalarr[18].ToString();
                serrtxt[1] = s[8] + "w/w%(2)=" + String.Format("{0:G6}" , fconsvalarr[18]);
            }
            // Codes are mapped in order: 1 or 2 means out of range, 3 or 11 missing substance, 4
            // or 14 illegal number, and 5 too few points.
            if (conscalcerrorstatus[conscalcchangearr[0]] > 0 || conscalcerrorstatus[conscalcchangearr[1]] > 0)     /*SJEKKER MULIGE FEILMELDINGER OG PRINTER DETTE MED NY STATUSMELDING*/
            {
                if (conscalcerrorstatus[conscalcchangearr[0]] == 1 || conscalcerrorstatus[conscalcchangearr[1]] == 1)
                    serrtxt[0] = s[3];
                else if (conscalcerrorstatus[conscalcchangearr[0]] == 2 || conscalcerrorstatus[conscalcchangearr[1]] == 2)
                    serrtxt[0] = s[3];
                else if (conscalcerrorstatus[conscalcchangearr[0]] == 3 || conscalcerrorstatus[conscalcchangearr[1]] == 3)
                    serrtxt[0] = s[2];
                else if (conscalcerrorstatus[conscalcchangearr[0]] == 11 || conscalcerrorstatus[conscalcchangearr[1]] == 11)
                    serrtxt[0] = s[2];
                else if (conscalcerrorstatus[conscalcchangearr[0]] == 4 || conscalcerrorstatus[conscalcchangearr[1]] == 4)
                    serrtxt[0] = s[4];
                else if (conscalcerrorstatus[conscalcchangearr[0]] == 14 || conscalcerrorstatus[conscalcchangearr[1]] == 14)
                    serrtxt[0] = s[4];
                else if (conscalcerrorstatus[conscalcchangearr[0]] == 5 || conscalcerrorstatus[conscalcchangearr[1]] == 5)
                    serrtxt[0] = s[5];
            }
            // Clearing slot 18 means the second solution appears only in the output of the
            // calculation that produced it.
            fconsvalarr[18] = -1;
            // At 100 w/w% or above, the slot-5 formula has a zero or negative denominator, so its
            // field is blanked.
            if (fconsvalarr[1] >= 100)
                sconscalcouttxt[5] = "";
            if (conscalcchangearr[1] == 4 && fconsvalarr[4] == float.MaxValue)
                serrtxt[0] = s[0];
            return errstdil;
        }
       /// <summary>
       /// Records i as the last edited field and picks the anchor field that stays fixed while
       /// others are recomputed. Fields are grouped as 1–6, 7–8 and 9–10. Example: after editing 1
       /// and then 9, the anchor is 1 and the last edited field is 9. Editing 7 next makes 9 the
       /// anchor.
       /// </summary>
       internal static Int32 iconscalclastchanged(Int32 i, Int32[] conscalcchangearr, Int32[] conscalcerrorstatus, double[] fconsvalarr)
        {

            // The previous edit becomes the anchor only when it lies in another group and holds a
            // positive value.
            if (fconsvalarr[conscalcchangearr[1]] > 0)
            {
                if (i > 0 && i < 7)
                {              if (conscalcchangearr[1] > 6 && conscalcchangearr[1] < 11)
                        conscalcchangearr[0] = conscalcchangearr[1];
                }                
                else if (i > 6 && i < 9)
                {
                    if ((conscalcchangearr[1] > 0 && conscalcchangearr[1] < 7) || (conscalcchangearr[1] > 8 && conscalcchangearr[1] < 11))
                        conscalcchangearr[0] = conscalcchangearr[1];
                }
                else if (i > 8 && i < 11)
                {
                    if ((conscalcchangearr[1] > 0 && conscalcchangearr[1] < 7) || (conscalcchangearr[1] > 6 && conscalcchangearr[1] < 9))
                        conscalcchangearr[0] = conscalcchangearr[1];
                }
            }
            
            conscalcchangearr[1] = i;
            // An anchor without a positive value falls back to the new field, so a calculation
            // never holds an empty field fixed.
            if (fconsvalarr[conscalcchangearr[0]] <= 0)
                conscalcchangearr[0] = conscalcchangearr[1];
            // Fields 9 and 10 determine each other, so one cannot anchor the other. Editing the
            // other one simply makes it the anchor.
            if (conscalcchangearr[0] == 9 && conscalcchangearr[1] == 10 || conscalcchangearr[0] == 10 && conscalcchangearr[1] == 9)
                conscalcchangearr[0] = conscalcchangearr[1]; 
            else if (conscalcchangearr[0] == 0)
                conscalcchangearr[0] = conscalcchangearr[1];

            // Any one of slots 1–6 determines the other five, so within this group the new field
            // always becomes the anchor.
            if (conscalcchangearr[0] > 0 && conscalcchangearr[0] < 7  && conscalcchangearr[1] > 0 && conscalcchangearr[1] < 7)
            {
                if (conscalcerrorstatus[conscalcchangearr[0]] > 0 && conscalcchangearr[0] != conscalcchangearr[1] && conscalcchangearr[0] < 7)
                {
                    conscalcchangearr[0] = conscalcchangearr[1];
                }
                else if (conscalcchangearr[0] > 0 && conscalcchangearr[0] < 7  && conscalcchangearr[1] > 0 && conscalcchangearr[1] < 7)
                {
                    conscalcchangearr[0] = conscalcchangearr[1];
                }
            }
            if (conscalcchangearr[0] == 7 && conscalcchangearr[1] == 8 || conscalcchangearr[0] == 8 && conscalcchangearr[1] == 7)
                conscalcchangearr[0] = conscalcchangearr[1];
            // Clears an amount anchor's earlier error so it can be recalculated.
            if (conscalcchangearr[0] > 6 && conscalcchangearr[0] < 11) 
                conscalcerrorstatus[conscalcchangearr[0]] = 0;
            // The pair is zero only on the first edit after iconscalcclearvarS, and then both
            // entries become i.
            if (conscalcchangearr[0] == 0)
            {
                conscalcchangearr[0] = i; conscalcchangearr[1] = i;
            }
            return 0;
        }



       /// <summary>
       /// Handles input typed into fields 7 to 10 and returns 14 for bad input, 11 when conscalcfw
       /// ≤ 0, or any nonzero code from iconscalcconcentrationS. When the anchor is an amount
       /// field, the concentration is derived from that field and iconscalcconcentrationS
       /// recomputes slots 1–6. When the anchor is a concentration field, only the amount slots
       /// change.
       /// </summary>
       internal static Int32 iconscalcamountS(string numbstr, Int32 conscalcfocus, Int32 conscalcinbpair, Int32[] conscalcchangearr,  
           Int32[] conscalcerrorstatus, double conscalcfw, double[,] fwtodarr, double[,] fmtodarr, double[,] fwvtodarr, double[,] fcubwtod, double[,] fcubmtod, double[,] fcubwvtod, double[] fconsvalarr)
        {
            Int32 errorst1 = 0;
            Int32 conserrorst;
            conserrorst = 0;
            if (conscalcchangearr[0] > 6 && conscalcchangearr[0] < 11)
                conscalcerrorstatus[conscalcchangearr[0]] = 0;/*free the limit that can now be recalculated*/

            if (iconscalcnumbererrchecK(numbstr, fconsvalarr, conscalcfocus) > 0)  /*IF THE NUMBER INPUT IS NOT *reasonable* THEN MARK THIS AS ERROR 14 */
                errorst1 = 14;
            else if (conscalcfw <= 0)
                errorst1 = 11;   
            else
            {

                // Slots 7 and 8 differ only by the factor conscalcfw. Example: 10.7 with
                // conscalcfw 50 gives 0.214.
                if (conscalcfocus == 7 || conscalcfocus == 8)
                {
                    if (conscalcfocus == 7)
                    {
                        fconsvalarr[8] = fconsvalarr[7] / conscalcfw;
                    }
                    else
                    {
                        fconsvalarr[7] = fconsvalarr[8] * conscalcfw;
                    }
                    if (conscalcchangearr[0] == 9)
                    {
                        // Gives mg/l as [8]·1000/[9], then reruns the focus-3 conversion with flag
                        // 0 so numbstr is not parsed again. Example: 0.214/(100/1000) = 2.14.
                        fconsvalarr[3] = fconsvalarr[8] / (fconsvalarr[9] / 1000.0);
                        conserrorst = iconscalcconcentrationS(numbstr, 0, 3, conscalcinbpair, conscalcchangearr,
                            conscalcfw, fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
                        // Uses the density that the call above just computed.
                        fconsvalarr[10] = fconsvalarr[9] * fconsvalarr[4];
                    }
                    else if (conscalcchangearr[0] == 10)
                    {
                        // Example: 100·10.7/107 = 10 w/w%, which the focus-1 conversion then
                        // expands.
                        fconsvalarr[1] = 100 * fconsvalarr[7] / fconsvalarr[10];
                        conserrorst = iconscalcconcentrationS(numbstr, 0, 1, conscalcinbpair, conscalcchangearr,
                            conscalcfw, fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
                        fconsvalarr[9] = fconsvalarr[10] / fconsvalarr[4];
                    }
                    else if (conscalcchangearr[0] > 0 && conscalcchangearr[0] < 7)
                    {
                        // With a concentration anchor, slots 1–6 stay fixed and only the mass and
                        // volume are solved. Example: 100·10.7/10 = 107, and 107/1.07 = 100.
                        fconsvalarr[10] = 100.0 * fconsvalarr[7] / fconsvalarr[1];
                        fconsvalarr[9] = fconsvalarr[10] / fconsvalarr[4];
                    }
                }
                else if (conscalcfocus == 9)
                { 
                    if (conscalcchangearr[0] == 7 || conscalcchangearr[0] == 8)
                    {
                        fconsvalarr[3] = fconsvalarr[8] / (fconsvalarr[9] * .001);
                        conserrorst = iconscalcconcentrationS(numbstr, 0, 3, conscalcinbpair, conscalcchangearr,
                            conscalcfw, fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
                        fconsvalarr[10] = fconsvalarr[9] * fconsvalarr[4];
                    }
                    else if (conscalcchangearr[0] > 0 && conscalcchangearr[0] < 7)
                    {
                        // Example: [9] = 100 and [2] = 10.7 give [7] = 10.7 and [10] = 100·10.7/10
                        // = 107.
                        fconsvalarr[7] = fconsvalarr[9] * fconsvalarr[2] / 100.0;
                        fconsvalarr[8] = fconsvalarr[7] / conscalcfw;
                        fconsvalarr[10] = 100.0 * fconsvalarr[7] / fconsvalarr[1] ;
                    }
                }
                else if (conscalcfocus == 10)
                {
                    if (conscalcchangearr[0] == 7 || conscalcchangearr[0] == 8)
                    {
                        // Example: [7] = 10.7 and [10] = 107 give w = 10. The volume then follows
                        // as 107 divided by the density just computed.
                        fconsvalarr[1] = 100 * fconsvalarr[7] / fconsvalarr[10] ;
                        conserrorst = iconscalcconcentrationS(numbstr, 0, 1, conscalcinbpair, conscalcchangearr,
                            conscalcfw, fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
                        fconsvalarr[9] = fconsvalarr[10] / /*DENSITET DIVIDERT MED*/ fconsvalarr[4];
                    }
                    else if (conscalcchangearr[0] > 0 && conscalcchangearr[0] < 7)
                    {
                        fconsvalarr[9] = fconsvalarr[10] / /*DENSITET DIVIDERT MED*/fconsvalarr[4];
                        fconsvalarr[7] = fconsvalarr[9] * fconsvalarr[2] / 100.0;
                        fconsvalarr[8] = fconsvalarr[7] / conscalcfw;
                    }
                }
                if (conserrorst > 0)
                    errorst1 = conserrorst;

            }
     
            return errorst1;
        }
       /// <summary>
       /// Resets the calculation state. Mode 1 also zeroes the concentration tables, their spline
       /// coefficients and the density range; any other mode keeps them. It always returns 0.
       /// </summary>
       internal static Int32 iconscalcclearvarS(Int32 mode, string[] sconscalcouttxt, string[] strerrtxtarrconscalc, string[] strarrfileparametersconscalc, string[] strarrfilecontentlistconscalc,
           string[] strtxtoutarrconscalc, string[] strdilutiontextroutconscalc, Int32 focusedchangedarr, Int32[] conscalcchangearr, Int32[] conscalcerrorstatus, double[] fconsvalarr, double[,] darrconscalc, double[,] dxyarrconscalc, double[,] fwtodarr, double[,] fmtodarr, double[,] fwvtodarr, double[,] fcubwtod,double[,] fcubmtod, double[,] fcubwvtod)
        {
            Int32 focused = 0, i = 0;
            for (focused = 0; focused < 2;   focused++)
            {
                conscalcchangearr[focused] = 0;
            }

            // Sets the third entry of conscalcchangearr to 9.
            conscalcchangearr[2] = 9;

            // Slots 16 and 17 keep the density range for later error-2 checks, unless mode 1
            // resets it.
            for (focused = 0;   focused < 20;   focused++)       /*RESERVED ERROR STATUSES*/
            {
                conscalcerrorstatus[focused] = 0;
                if (focused != 16 && focused != 17)
                    fconsvalarr[focused] = 0;
            }
            // float.MaxValue marks "no stock value entered", which makes iconsdilutiontexT produce
            // empty text.
            fconsvalarr[12] = float.MaxValue;
            // A value of −1 in slot 13 tells iconscalcdensitY to take the density from slot 4.
            fconsvalarr[13] = -1;
            fconsvalarr[18] = -1;
            for (focused = 0;   focused < 11;   focused++)       /*CLEAR OUTPUT TO SCREEN*/
                sconscalcouttxt[focused] = "";
            // The loops cover 403 columns, so every table and coefficient array passed in needs at
            // least 403 columns. The coefficient arrays also need four rows.
            if (mode == 1)                       /*IF CONCENTRATION TABLE WAS RESET*/
            {
                fconsvalarr[16] = 0; /* mindens */
                fconsvalarr[17] = 0; /* maxdens */
                for (i = 0;   i < 4;   i++)
                    for (focused = 0;   focused < 403;   focused++)
                    {
                        if (i < 2)
                        {
                            fwtodarr[i, focused] = 0;
                            fmtodarr[i, focused] = 0;
                            fwvtodarr[i, focused] = 0;
                        }
                        fcubwtod[i, focused] = 0;
                        fcubmtod[i, focused] = 0;
                        fcubwvtod[i, focused] = 0;
                    }
            }
            return 0;
        }
       /// <summary>
       /// Stores the parsed value in fconsvalarr[conscalcfocus] and returns 1 on bad input,
       /// otherwise 0. If parsing fails the slot keeps its old value, and a negative number is
       /// replaced by 0. Parsing uses the current culture's number format.
       /// </summary>
       internal static Int32 iconscalcnumbererrchecK(string numbstr, double[] fconsvalarr, Int32 conscalcfocus)
        {
            Int32 numbererror = 0;
            double fdouble = 0;
           
            if (double.TryParse(numbstr, out fdouble))
                fconsvalarr[conscalcfocus] = fdouble;
            else
            {
                numbererror = 1;
            }
            if (fconsvalarr[conscalcfocus] < 0)
            {
                numbererror = 1;
                fconsvalarr[conscalcfocus] = 0;   /*PROTECT AGAINST NEGATIVE NUMBERS INPUT*/
            }
            return numbererror;
        }
       /// <summary>
       /// Reads numbers from text as x, y pairs into xyarr, row 0 for x and row 1 for y, and
       /// returns how many x values were stored. Any character other than digits, '+', ',', '-',
       /// '.', 'E' or 'e' separates numbers. Example: "0 1.0\n10 1.07" gives the points (0, 1.0)
       /// and (10, 1.07) and returns 2. Reading stops at the first token that does not parse.
       /// </summary>
       internal static Int32 itxttotwodimentionaldoublearR(string[] steststrarr, string text, double[,] xyarr)
        {//Converts txt to x y coordinates 
            // used to convert strings like 0 0 \n 0.12 0.234 \n to 2 dimentional table of doubles
            // The separator added at the end lets the last number be read whole.
            string fstr = text + "\a";
            Int32 i = 0, numblength = 0, pos = 0, savepos, breakswitch = 0, counterval = -1, counterdoub = 1, c;
            string numbstr = "";
            double doublevalue = 0;
            // Only characters from '+' to '9' other than '/' stay in place, which keeps the
            // digits, signs, comma and period. The letters E and e are kept for exponents.
            for (c = 0; c < fstr.Length; c++)   /*every character that can not be part of a number becomes a separator*/
            {
                if (fstr[c] < '+' || fstr[c] == '/' || fstr[c] > '9')
                    if (fstr[c] != 'E' && fstr[c] != 'e')
                        fstr = fstr.Remove(c, 1).Insert(c, "\a");
            }
            i = fstr.Length - 1;
            while (breakswitch == 0 && pos < i)
            {
                numblength = 0;
                numbstr = "";
                while (breakswitch == 0 && pos < i && fstr[pos] == '\a')
                    pos += 1;
                savepos = pos;
                numblength = 0;
                while (fstr[pos] != '\a' && pos < i && breakswitch == 0)
                {
                    pos += 1;
                    numblength += 1;
                }
                if (numblength > 0)
                {
                    numbstr = fstr.Substring(savepos, numblength);
                    // counterdoub alternates between the two rows, and counterval advances with
                    // each x value. An odd trailing number is stored as an x without a y.
                    if (double.TryParse(numbstr, out doublevalue))//conversion 
                    {
                        if (counterdoub == 1)
                        {
                            counterdoub = 0;
                            counterval = counterval + 1;
                        }
                        else /*into coordinates X Y*/
                        {
                            counterdoub = 1;
                        }/*end xy coord*/
                        if (numbstr.Length > 0)
                        {
                            xyarr[counterdoub, counterval] = doublevalue;
                        }
                    }
                    else
                        breakswitch = 1;
                }
                // Stops when fewer than two characters remain before the final separator.
                if (pos > i - 2)
                    breakswitch = 1;
            }
            return counterval + 1;
        }
       /// <summary>
       /// Works on a text where each record starts with a backslash at the start of a line and
       /// holds filebaseloopcount lines. Modus −2 finds the record containing
       /// sfiltextmanipulationstringarray[0]. Modus 0 reads lines of record [11] into the string
       /// array. Modi 1, 2 and 3 insert a record before, insert after, or replace record [11].
       /// Modus −1 removes it. Results come back in the returned string and in
       /// ifilemanipulationintegerarray, with slot 19 reporting the record line-count check.
       /// </summary>
       internal static string iinsertstringinfilestringholderS(Int32 modus, Int32 filebaseloopcount, string filetextconscalc, string[] sfiltextmanipulationstringarray,Int32[] ifilemanipulationintegerarray)
       {
            //  Insert string into unwrittenarea
              Int32 k = 0 ;
            string tempstring = "", arraystring = "";
            Int32 filestrlength = filetextconscalc.Length;
            Int32 v = 0;
            // The search resets its result slots to −1, so a value other than −1 afterwards means
            // a match was found.
            if (modus == -2)
            {
                ifilemanipulationintegerarray[0] = -1;
                ifilemanipulationintegerarray[1] = -1;
                ifilemanipulationintegerarray[17] = -1;
                ifilemanipulationintegerarray[13] = -1; 
                int searchindex = 0;
                for (int i = 0; i < filestrlength - 1 && ifilemanipulationintegerarray[17] == -1 && v < 2; i++)
                {
                    if (filetextconscalc[i] == '\\')
                    {
                        if (i == 0)
                            ifilemanipulationintegerarray[13] = i; // position of '\'
                        else if (i > 0 && filetextconscalc[i - 1] == '\n')
                            ifilemanipulationintegerarray[13] = i; // position of '\'
                    }
                    if (ifilemanipulationintegerarray[13] == i)
                    {
                        i+=1;//next after "\"
                        k+=1;/*k tells us the current line*/
                        v = 0;
                        while (v == 0 && ifilemanipulationintegerarray[17] == -1)
                        {
                            // A record ends where a newline is followed by a backslash. Stepping
                            // back two characters drops the line break from arraystring.
                            if (filetextconscalc[i - 1] == '\n' && filetextconscalc[i] == '\\')
                            {
                                i-=2;
                                ifilemanipulationintegerarray[14] += 1;
                                v = 1;

                                arraystring = filetextconscalc.Substring(ifilemanipulationintegerarray[13] + 1, (i) - ifilemanipulationintegerarray[13] - 1);

                                // On a match, [17] holds the record number counted from 1, [1] the
                                // offset inside the record, [18] the absolute position, and
                                // sfiltextmanipulationstringarray[1] the whole record text.
                                searchindex = arraystring.IndexOf(sfiltextmanipulationstringarray[0]);
                                if (searchindex != -1)
                                {
                                 ifilemanipulationintegerarray[18] = ifilemanipulationintegerarray[13] + 1 + searchindex;
                                    ifilemanipulationintegerarray[1] = searchindex;
                                    ifilemanipulationintegerarray[17] = k;
                                    
                                    sfiltextmanipulationstringarray[1] = arraystring;

                                }
                            }
                            i += 1;
                        }

                        if (i + filebaseloopcount > filestrlength)
                        {
                            v = 2;
                        }
                    }
                }
            }//end modus = -2
            else if (modus > -2)
            {//write out filearray to filetextconscalc if modus>0
                Int32 vv = 1;
   
                // Builds a new record that starts with a backslash. Each line ff is filled from
                // sfiltextmanipulationstringarray[vv] when ifilemanipulationintegerarray[vv]
                // equals ff, and is left empty otherwise.
                if (modus > 0)
                {
                    tempstring = "\\";
                    vv = 1;
                    for (int ff = 1; ff <= filebaseloopcount; ff++ )
                    {
                        if (ifilemanipulationintegerarray[vv] == ff)
                        {
                            // A leading space keeps a value that starts with a backslash from
                            // being read as a record start.
                            if (sfiltextmanipulationstringarray[vv].Length > 0 && sfiltextmanipulationstringarray[vv][0] == '\\')
                                tempstring += ' ';
                            sfiltextmanipulationstringarray[vv] = sfiltextmanipulationstringarray[vv].Replace("\a", "");

                            // Line breaks inside a value become '\a' so the value fits on one
                            // line; reading turns them back into CRLF.
                            tempstring = tempstring + sfiltextmanipulationstringarray[vv++].Replace("\r\n", "\a") + "\r\n";
                        }
                        else
                            tempstring += "\r\n";
                    }
                    // [12] = 0 means the file string is replaced by this single record, closed
                    // with a trailing backslash.
                    if (ifilemanipulationintegerarray[12] == 0)
                    {
                        tempstring+="\\";
                        filetextconscalc = tempstring;
                    }
                }
                if (ifilemanipulationintegerarray[12] > 0)
                {
                    for (Int32 i = 0; i < filestrlength - 1 && v == 0; i++)
                    {
                        if (filetextconscalc[i] == '\\')
                            if (i == 0)
                                ifilemanipulationintegerarray[13] = i;
                            else if (i > 0 && filetextconscalc[i - 1] == '\n')
                                ifilemanipulationintegerarray[13] = i;
                        if (ifilemanipulationintegerarray[13] == i)
                        {
                            // k counts record starts from 0, so [11] picks the record by its
                            // zero-based position.
                            if (ifilemanipulationintegerarray[11] == k++)
                            {
                                Int32 xi = i;
                                if (modus == 0)
                                { /*reading*/
                                    // Reads the lines whose numbers are listed from [1] onward,
                                    // stopping at the first negative entry. Each value is cut from
                                    // its line start up to the CR.
                                    for (Int32 j = 1;  ifilemanipulationintegerarray[j] > -1; j++)
                                    {
                                        i = xi;
                                        Int32 x = 1;
                                        while (x < ifilemanipulationintegerarray[j])
                                        {
                                            if (filetextconscalc[i++] == '\n')
                                                x++;
                                        }
                                        Int32 startpos = i;
                                        while (filetextconscalc[i++]!='\n');//forward to the next line


                                        sfiltextmanipulationstringarray[j] = filetextconscalc.Substring(startpos, i-startpos-2).Replace("\a", "\r\n");

                                     }
                                }//end reading
                                else if (filetextconscalc.Length > 2)
                                {
                                    // [14] must be −1 on entry. Otherwise the search is skipped
                                    // and the stale position is used as the end of the record.
                                    int nextrecordpos = i + 1;
                                    while (ifilemanipulationintegerarray[14] == -1)
                                    {
                                        if (filetextconscalc[nextrecordpos-1] == '\n' && filetextconscalc[nextrecordpos] == '\\')
                                            ifilemanipulationintegerarray[14] =  nextrecordpos;
                                        nextrecordpos += 1;
                                    }
                                    v=1;
                                    if (modus == 1)
                                    {
                                        filetextconscalc = filetextconscalc.Insert(ifilemanipulationintegerarray[13], tempstring);
                                    }
                                    else if (modus == 2)
                                    {
                                        filetextconscalc = filetextconscalc.Insert(ifilemanipulationintegerarray[14], tempstring);
                                    }
                                    else if (modus == 3)
                                    {
                                        // Replace removes from this record's start up to the next
                                        // record's start, then inserts the new record there.
                                        filetextconscalc = filetextconscalc.Remove(ifilemanipulationintegerarray[13], ifilemanipulationintegerarray[14] - ifilemanipulationintegerarray[13]).Insert(ifilemanipulationintegerarray[13], tempstring);
                                    }
                                    else if (modus == -1)
                                    {
                                        if (ifilemanipulationintegerarray[13] - 2 < 0)
                                        {
                                            ifilemanipulationintegerarray[13] = 2;
                                            ifilemanipulationintegerarray[14] += 1;
                                        }

                                        if (ifilemanipulationintegerarray[12] == 1)
                                            filetextconscalc = "";
                                        else
                                            filetextconscalc = filetextconscalc.Remove(ifilemanipulationintegerarray[13] - 2, ifilemanipulationintegerarray[14] - ifilemanipulationintegerarray[13]);
                                    }
                                }
                            }

                        }
                    }//end main loop
                }
            }
            // Counts the CRLFs between record starts. [19] is negated when a record's count
            // differs from filebaseloopcount, and the scan stops once [19] falls below −1.
            if (filetextconscalc.Length > 0)
            {
                ifilemanipulationintegerarray[19] = 1;/*if negative end file scan early*/
                v = filetextconscalc.Length ;
                k = 2;
                int checklinenr = 0;
                for (;   ifilemanipulationintegerarray[19] >= -1 && k < v;   k++)
                {
                    if (filetextconscalc[k- 2]=='\r' && filetextconscalc[k-1]=='\n')
                    {
                        checklinenr += 1;//count newlines
                        ifilemanipulationintegerarray[19] = ifilemanipulationintegerarray[19] + 1;
                        if (filetextconscalc[k] == '\\')
                        {
                            if (checklinenr != filebaseloopcount)
                                ifilemanipulationintegerarray[19] = -ifilemanipulationintegerarray[19];
                            checklinenr = 0;
                        }
                    }
                }
            }
            //return filestring
            return filetextconscalc;
        }
       /// <summary>
       /// Builds instructions for diluting a stock solution, whose value is in slot 12, down to the
       /// current concentration for the volume in slot 9. It writes the text to dilutiontext[0].
       /// Return codes: 0 for OK, 1 when the stock is outside the table range, 2 when the stock is
       /// weaker than the target or the amounts do not fit, 3 for an illegal stock value, and 4
       /// when conscalcfw ≤ 0. iselected gives the unit of the stock value.
       /// </summary>
       internal static Int32 iconsdilutiontexT(string[] dilutiontext, Int32 iselected, Int32 ilanguage, Int32 conscalcinbpair, double conscalcfw, double[,] fwtodarr, double[,] fmtodarr, double[,] fwvtodarr, double[,] fcubwtod, double[,] fcubmtod, double[,] fcubwvtod, double[] fconsvalarr)
        {
            var iconerr = 0; var j = 0;
            double fstockdouble = 0, ftargetdouble = 0, fconcvol = 0, fstockvol = 0, fstockmass = 0, fvolume = 0, fdensity = 0, fstockdensity = 0;

            // Slot 12 holds float.MaxValue after iconscalcclearvarS, and then no text is produced.
            if (fconsvalarr[12] != float.MaxValue)
            {
                fstockdouble = fconsvalarr[12];    /* stock concentration input value */
                fvolume = fconsvalarr[9];
                ftargetdouble = fconsvalarr[3];        /* conc mg/l */
                fdensity = fconsvalarr[4];          /* density */
                if (fstockdouble != -float.MaxValue && conscalcfw > 0)
                {
                    if (iselected == 0)    /* mg/l input */
                    {
                        // For a mg/l stock, the spline for the mg/l table gives the stock density
                        // directly from the stock value.
                        fconcvol = fstockdouble;
                        if (fconcvol >= fmtodarr[0, 0] && fconcvol <= fmtodarr[0, conscalcinbpair - 1])
                        {
                            j = 0;
                            while (j <= conscalcinbpair - 3 && fmtodarr[0, j + 1] <= fconcvol)
                                j++;
                            fstockdensity = fcubmtod[3, j] * Math.Pow((fconcvol - fmtodarr[0, j]), 3) + fcubmtod[2, j] * Math.Pow((fconcvol - fmtodarr[0, j]), 2) + fcubmtod[1, j] * ((fconcvol - fmtodarr[0, j])) + fcubmtod[0, j];
                            // Example: a target of 2.14 mg/l, 100 mL and a stock of 21.4 mg/l give
                            // 10 mL of stock.
                            fstockvol = ftargetdouble * fvolume / fstockdouble;
                            fstockmass = fstockvol * fstockdensity;
                        }
                        else
                            iconerr = 1;
                    }
                    else if (iselected == 1)      /* w/v conc input value */
                    {
                        // Uses the same formula iconscalcconcentrationS uses to get w/w% from slot
                        // 5. The stock then goes through the w/w% mass balance below.
                        fconcvol = fstockdouble / (fstockdouble / 1000.0 + 1 / conscalcfw) / 10.0;
                        if (fconcvol >= fwtodarr[0, 0] && fconcvol <= fwtodarr[0, conscalcinbpair - 1])
                        {
                            j=0;

                            while (j <= conscalcinbpair - 3 && fwtodarr[0, j + 1] <= fconcvol)
                                j++;
                            fstockdensity = fcubwtod[3, j] * Math.Pow((fconcvol - fwtodarr[0, j]), 3) + fcubwtod[2, j] * Math.Pow((fconcvol - fwtodarr[0, j]), 2) + fcubwtod[1, j] * ((fconcvol - fwtodarr[0, j])) + fcubwtod[0, j];
                            ftargetdouble = fconsvalarr[1];
                            fstockdouble = fconcvol;
                        }
                        else
                            iconerr = 1;
                    }
                    else if (iselected == 2)      /* w/w% conc input value   */
                    {
                        fconcvol = fstockdouble;
                        if (fconcvol >= fwtodarr[0, 0] && fconcvol <= fwtodarr[0, conscalcinbpair - 1])
                        {
                            j = 0;
                            while (j <= conscalcinbpair - 3 && fwtodarr[0, j + 1] <= fconcvol)
                                j++;
                            fstockdensity = fcubwtod[3, j] * Math.Pow((fconcvol - fwtodarr[0, j]), 3) + fcubwtod[2, j] * Math.Pow((fconcvol - fwtodarr[0, j]), 2) + fcubwtod[1, j] * ((fconcvol - fwtodarr[0, j])) + fcubwtod[0, j];
                            ftargetdouble = fconsvalarr[1];
                        }
                        else
                            iconerr = 1;
                    }
                    else if (iselected == 3)
                    {
                        fconcvol = fstockdouble;
                        if (fconcvol >= fwvtodarr[0, 0] && fconcvol <= fwvtodarr[0, conscalcinbpair - 1])
                        {
                            j = 0;
                            while (j <= conscalcinbpair - 3 && fwvtodarr[0, j + 1] <= fconcvol)
                                j++;
                            fstockdensity = fcubwvtod[3, j] * Math.Pow((fconcvol - fwvtodarr[0, j]), 3) + fcubwvtod[2, j] * Math.Pow((fconcvol - fwvtodarr[0, j]), 2) + fcubwvtod[1,
    j] * ((fconcvol - fwvtodarr[0, j])) + fcubwvtod[0, j];
                            ftargetdouble = fconsvalarr[1];
                            // A w/v stock value divided by its density gives its w/w%.
                            fstockdouble = fconcvol / fstockdensity;
                        }
                        else
                            iconerr = 1;
                    }
                    else if (iselected == 4)
                    {
                        // Inverts the slot-6 formula to get the stock's w/w%.
                        fconcvol = (100.0 * fstockdouble * conscalcfw / 18.0153 / (1 + fstockdouble * conscalcfw / 18.0153 - fstockdouble));
                        if (fconcvol >= fwtodarr[0, 0] && fconcvol <= fwtodarr[0, conscalcinbpair - 1])
                        {
                            j=0;
  
                            while (j <= conscalcinbpair - 3 && fwtodarr[0, j + 1] <= fconcvol)
                                j++;
                            fstockdensity = fcubwtod[3, j] * Math.Pow((fconcvol - fwtodarr[0, j]), 3) + fcubwtod[2, j] * Math.Pow((fconcvol - fwtodarr[0, j]), 2) + fcubwtod[1, j] * ((fconcvol - fwtodarr[0, j])) + fcubwtod[0, j];
                            fstockdouble = fconcvol;
                            ftargetdouble = fconsvalarr[1];
                        }
                        else
                            iconerr = 1;
                    }

                    // The amounts are computed only when every input is positive and the current
                    // density lies inside the range from slots 16–17.
                    if (fstockdouble > 0 && ftargetdouble > 0 && fvolume > 0 && iconerr == 0 && fdensity >= fconsvalarr[16] && fdensity <= fconsvalarr[17])
                    {
                        if (iselected > 0)
                        {
                            // Example: 100 mL at density 1.07, a 10 w/w% target and a 40 w/w%
                            // stock at 1.3 give 26.75 g, or about 20.58 mL, of stock.
                            fstockmass = fvolume * fdensity * ftargetdouble / fstockdouble;
                            fstockvol = fstockmass / fstockdensity;
                        }
                        // Accepts a stock weaker than the target by up to one part in a million,
                        // which allows for rounding.
                        if (fstockdouble >= ftargetdouble - ftargetdouble / 1e+06 && fstockvol <= fvolume && fstockmass <= fdensity * fvolume)
                        {
                            double fwatervol = 0;
                            double fwatermass = 0;
                            double ftotalmass = fdensity * fvolume;
                            // Suggests about 80% of the remaining water, rounded down to one
                            // significant digit. Example: (100 − 20.58)·0.8 = 63.5, which becomes
                            // 60 mL.
                            fwatervol = Math.Pow(10, Math.Floor(Math.Log10((fvolume - fstockvol) / 100.0 * 80.0))) * Math.Floor((fvolume - fstockvol) / 100.0 * 80.0 / Math.Pow(10, Math.Floor(Math.Log10((fvolume - fstockvol) / 100.0 * 80.0))));
                            fwatermass = Math.Pow(10, Math.Floor(Math.Log10((fdensity * fvolume - fstockmass) / 100.0 * 80.0))) * Math.Floor((fdensity * fvolume - fstockmass) / 100.0 * 80.0 / Math.Pow(10, Math.Floor(Math.Log10((fdensity * fvolume - fstockmass) / 100.0 * 80.0))));
                            if (fwatervol > 0)
                            {
                                if (ilanguage == 47)
                                    dilutiontext[0] = "       ******** Volumfortynning ********\r\nOverfør omtrent " + string.Format("{0:G6}", fwatervol) + " mL vann til en målekolbe og tilsett " + string.Format("{0:G6}", fstockvol) + " mL " + dilutiontext[1] + " konsentrat. Tilsett vann til " + string.Format("{0:G6}", fvolume) + " mL\n" + "       ******** Massefortynning ********\nOverfør omtrent " + string.Format("{0:G6}", fwatermass) + " g vann til en kolbe og tilsett " + string.Format("{0:G6}", fstockmass) + " g " + dilutiontext[1] + " konsentrat. Tilsett vann til " + string.Format("{0:G6}", ftotalmass) + " g";
                                else
                                    dilutiontext[0] = "       ******** Dilution by volume ********\r\nPut about " + string.Format("{0:G6}", fwatervol) + " mL of water into a flask and add " + string.Format("{0:G6}", fstockvol) + " mL " + dilutiontext[1] + " stock conc. Add water until " + string.Format("{0:G6}", fvolume) + " mL\n" + "       ******** Dilution by mass ********\nPut about " + string.Format("{0:G6}", fwatermass) + " g of water into a flask and add " + string.Format("{0:G6}", fstockmass) + " g " + dilutiontext[1] + " stock conc. Add water until " + string.Format("{0:G6}", ftotalmass) + " g";
                            }
                            else
                            {
                                iconerr = 2;
                                if (ilanguage == 47)
                                    dilutiontext[0] = "Konsentratkonsentrasjon for lav!";
                                else
                                    dilutiontext[0] = "Stock concentration to low!";
                            }
                            }
                            else if (fstockdouble > 0)
                            {
                                iconerr = 2;
                                if (ilanguage == 47)
                                    dilutiontext[0] = "Konsentratkonsentrasjon for lav!";
                                    else
                                    dilutiontext[0] = "Stock concentration to low!";
                            }
                            else
                                dilutiontext[0] = "";
                        
                    }
                }
                    else if (fstockdouble == -float.MaxValue)
                    {
                        // −float.MaxValue in slot 12 marks an unparsable stock value.
                        iconerr = 3;
                        if (ilanguage == 47)
                            dilutiontext[0] = "Ugyldig tall!";
                        else
                            dilutiontext[0] = "Illegal number!";
                    }
                    else if (conscalcfw <= 0 && fstockdouble > 0)
                    {
                        iconerr = 4;
                        if (ilanguage == 47)
                            dilutiontext[0] = "FEIL - Manglende stoff!";
                        else
                            dilutiontext[0] = "ERROR - Missing substance!";
                    }
                // Error 1 texts are written after the other branches so they replace any earlier
                // text.
                if (iconerr == 1 && fstockdouble != -float.MaxValue && conscalcfw > 0)
                {
                    if (ilanguage == 47)
                        dilutiontext[0] = "Konsentratkonsentrasjon er utenfor gyldig område!";
                    else
                        dilutiontext[0] = "Stock concentration outside valid range!";
                }
            }
            else
            {
                dilutiontext[0] = "";
            }

            // The instructions are hidden while any of slots 1–6 is zero or negative.
            for (j = 1;   j < 7;   j++)
            {
                if (fconsvalarr[j] <= 0)
                    dilutiontext[0] = "";
            }

            return iconerr;
        }
        /// <summary>
        /// For each backslash found, takes the line following the line that holds it, without its
        /// last two characters, which are the CRLF. It stores each such line in datafilelistsarr
        /// and returns how many were stored. The final five characters of the string are not
        /// scanned.
        /// </summary>
        internal static Int32 createfilecontentlistS(string datafilestr, string[] datafilelistsarr)
        {
            Int32 count = 0;
            Int32 i = 0, listpos = 0;

            i = datafilestr.Length - 5;
            Int32 minusonepos = 0;

            for (int ii = 0;   ii < i;   ii++)
            {
                if (datafilestr[ii] == '\\' && ii < i)
                {
                    while (datafilestr[ii] != '\n' && ii < i)
                        ii ++;
                    minusonepos = ii++;
                    while (datafilestr[ii] != '\n' && ii < i)
                        ii += 1;
                    // An entry is added only when it ends inside the scanned part of the string.
                    if (minusonepos + 1 + (ii - minusonepos - 2) < i)
                    {
                        datafilelistsarr[listpos++] = datafilestr.Substring(minusonepos + 1, ii-minusonepos-2);
                        count += 1;
                    }
                }
            }


            return count;
        }
    }
}
